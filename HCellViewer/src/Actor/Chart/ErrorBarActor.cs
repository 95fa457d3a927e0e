/*
 * Turns error-bar controls into parameter sets whose values sit in a nested set 40978 inside the
 * actor's SetId set. Direction, end style and amount type come from list selections through
 * OnGetParameterSet and are executed by the select-editable base. The four amount actors parse a
 * number from a text box and run ActionId themselves. Each writes its type code, 1 to 4, under key
 * 40963, next to its value under its own key from 40964 to 40967. Parsing uses double.TryParse, so
 * the current culture decides the decimal separator.
 */
using Hcl;
using Hcl.Actor;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;

namespace Hcl.Actor.Chart
{
    /// <summary>
    /// 오차 막대 표시 방향
    /// </summary>
    class ErrorBarDirectionActor : HclSelectEditableActor
    {
        /// <summary>
        /// Sends the direction list position unchanged under key 40968.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            set.SetUInt(40968, 9, itemIndex);
            SetValue.SetItemSet(40978, set);

            return SetValue;
        }
    }

    /// <summary>
    /// 오차 막대 끝 스타일
    /// </summary>
    class ErrorBarEndStyleActor : HclSelectEditableActor
    {
        /// <summary>
        /// Sends the end-style position unchanged under key 40962 of the same nested set.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            set.SetUInt(40962, 9, itemIndex);
            SetValue.SetItemSet(40978, set);
            return SetValue;
        }
    }

    /// <summary>
    /// 오차 막대 오차량 종류
    /// </summary>
    class ErrorBarTypeActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            // Rotates the list position into a type code: 0→1, 1→2, 2→3, 3→4 and 4→0. The first
            // entry becomes 1, the code ErrorBarTypeFixedValueActor also writes, and the fifth
            // becomes 0. Positions above 4 pass through.
            switch (itemIndex)
            {
                case 0:
                    itemIndex = 1;
                    break;
                case 1:
                    itemIndex = 2;
                    break;
                case 2:
                    itemIndex = 3;
                    break;
                case 3:
                    itemIndex = 4;
                    break;
                case 4:
                    itemIndex = 0;
                    break;
            }

            set.SetUInt(40963, 9, itemIndex);
            SetValue.SetItemSet(40978, set);
            return SetValue;
        }
    }

    /// <summary>
    /// 오차 막대 - 오차량 - 고정 값
    /// </summary>
    class ErrorBarTypeFixedValueActor : HclFrameActor
    {
        /// <summary>
        /// Applies a fixed amount by sending type code 1 plus the parsed value under key 40964, so
        /// editing the number also switches the type. Text that does not parse, such as "abc",
        /// returns true without running the action. A missing sender or frame returns false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args is null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecTextEditable textedit = args.Sender as ITalretecTextEditable;
            if (textedit == null)
            {
                return false;
            }

            // The initial 0 is always overwritten by TryParse. On failure the method returns
            // before item is used.
            double item = 0;
            if (!double.TryParse(textedit.Text, out item))
            {
                return true;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            set.SetUInt(40963, 9, 1);
            set.SetDouble(40964, 11, item);
            SetValue.SetItemSet(40978, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            // Both sets are disposed only after ExecuteSetAction has returned, the nested one
            // first.
            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 오차 막대 - 오차량 - 백분율
    /// </summary>
    class ErrorBarTypePercentActor : HclFrameActor
    {
        /// <summary>
        /// Same flow with type code 2 and the value under key 40965; text "5" sends code 2 with
        /// 5.0.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args is null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecTextEditable textedit = args.Sender as ITalretecTextEditable;
            if (textedit == null)
            {
                return false;
            }

            double item = 0;
            if (!double.TryParse(textedit.Text, out item))
            {
                return true;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            set.SetUInt(40963, 9, 2);
            set.SetDouble(40965, 11, item);

            SetValue.SetItemSet(40978, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 오차 막대 - 오차량 - 표준편차의 배수
    /// </summary>
    class ErrorBarTypeStandardDeviationActor : HclFrameActor
    {
        /// <summary>
        /// Same flow with type code 3 and the multiplier under key 40966; a sender that is not a
        /// text box returns false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args is null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecTextEditable textedit = args.Sender as ITalretecTextEditable;
            if (textedit is null)
            {
                return false;
            }

            double item = 0;
            if (!double.TryParse(textedit.Text, out item))
            {
                return true;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            set.SetUInt(40963, 9, 3);
            set.SetDouble(40966, 11, item);
            SetValue.SetItemSet(40978, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 오차 막대 - 오차량 - 표준 오차
    /// </summary>
    class ErrorBarTypeStandardErrorActor : HclFrameActor
    {
        /// <summary>
        /// Same flow with type code 4 and the value under key 40967. Unparsable text is again
        /// reported as success, with nothing sent.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args is null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecTextEditable textedit = args.Sender as ITalretecTextEditable;
            if (textedit == null)
            {
                return false;
            }

            double item = 0;
            if (!double.TryParse(textedit.Text, out item))
            {
                return true;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40978);

            set.SetUInt(40963, 9, 4);
            set.SetDouble(40967, 11, item);

            SetValue.SetItemSet(40978, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }
}
