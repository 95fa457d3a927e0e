/*
 * Turns trendline controls into parameter sets whose values go in a nested set 40977 inside the
 * actor's SetId set. Type and name come from list selections through OnGetParameterSet and the
 * select-editable base. The other actors run ActionId themselves and dispose both sets afterwards:
 * the order and period spins, the name, forecast and intercept text boxes, and the intercept,
 * equation and R-squared check boxes. Several keys are shared between actors: the type index under
 * 40961, the polynomial order under 40963, the moving-average period under 40962, and a flag under
 * 40971 that both name actors write. These codes must stay consistent across the actors.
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
    /// 추세선 - 추세선 종류
    /// </summary>
    class TrendlineTypeActor : HclSelectEditableActor
    {
        /// <summary>
        /// Always sends the list position under 40961. Positions 3 and 5 also send 2 under the key
        /// their spin actors write, so picking either type sends 2 before the spin is touched.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet set2 = new TalretecParameterSet(40977);
            if (itemIndex == 3) // 다항식 추세선
            {
                set2.SetUInt(40963, 9, 2);
            }
            else if (itemIndex == 5) // 이동 평균 추세선
            {
                set2.SetUInt(40962, 9, 2);
            }

            set2.SetUInt(40961, 9, itemIndex);
            set.SetItemSet(40977, set2);

            return set;
        }
    }

    /// <summary>
    /// 추세선 - 다항식 추세선의 차수
    /// </summary>
    class TrendlinePolynomialOrderActor : HclFrameActor
    {
        /// <summary>
        /// Sends the spin's value as the polynomial order under 40963, together with type index 3
        /// under 40961. Changing the order therefore also selects position 3 of TrendlineTypeActor.
        /// A sender that is not a Spin returns false.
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

            Spin spin = args.Sender as Spin;
            if (spin == null)
            {
                return false;
            }

            int item = (int)spin.Value;
            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);
            set.SetUInt(40961, 9, 3); // 추세선 종류 4번째 아이템: 다항식 추세선
            set.SetUInt(40963, 9, item);
            SetValue.SetItemSet(40977, set);
            // The action's result is returned as is, after both sets are disposed, the nested one
            // first.
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 이동평균추세선의 주기
    /// </summary>
    class TrendlineMovingAvgPeriodActor : HclFrameActor
    {
        /// <summary>
        /// Mirrors the order actor for the moving-average period: type index 5 under 40961 and the
        /// spin value under 40962. Spin value 4 sends 5 and 4.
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

            Spin spin = args.Sender as Spin;
            if (spin == null)
            {
                return false;
            }

            // The period comes from the spin through an explicit int cast and is sent with no
            // clamping here.
            int item = (int)spin.Value;
            TalretecParameterSet setvalue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);
            set.SetUInt(40961, 9, 5);
            set.SetUInt(40962, 9, item);
            setvalue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, setvalue);

            set.Dispose();
            set = null;
            setvalue.Dispose();
            setvalue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 추세선 이름
    /// </summary>
    class TrendlineNameActor : HclSelectEditableActor
    {
        /// <summary>
        /// Position 0 writes 1 under 40971 and position 1 writes 0, the same flag value
        /// TrendlineCustomNameActor sets. Any other position sends an empty nested set.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet set2 = new TalretecParameterSet(40977);
            if (itemIndex == 0)
            {
                set2.SetUInt(40971, 9, 1);
                set2.SetString(40964, "");
            }
            else if (itemIndex == 1)
            {
                set2.SetUInt(40971, 9, 0);
                set2.SetString(40964, "");
            }

            set.SetItemSet(40977, set2);

            return set;
        }
    }

    /// <summary>
    /// 추세선 - 사용자 지정 추세선 이름
    /// </summary>
    class TrendlineCustomNameActor : HclFrameActor
    {
        /// <summary>
        /// Passes the text box content as is, with no parsing or trimming, under 40964 together
        /// with flag 0 under 40971. Typing a name therefore matches position 1 of the name list.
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

            ITalretecTextEditable textEdit = args.Sender as ITalretecTextEditable;
            if (textEdit == null)
            {
                return false;
            }

            string value = textEdit.Text;
            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);

            set.SetUInt(40971, 9, 0);
            set.SetString(40964, value);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 추세선 예측 (앞으로) 
    /// </summary>
    class TrendlineForecastForwardActor : HclFrameActor
    {
        /// <summary>
        /// Parses the forward forecast period and sends it under 40965. Unlike the error-bar amount
        /// actors, text that does not parse returns false and nothing is sent.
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

            ITalretecTextEditable textEdit = args.Sender as ITalretecTextEditable;
            if (textEdit == null)
            {
                return false;
            }

            string value = textEdit.Text;
            double item = 0;
            if (!double.TryParse(value, out item))
            {
                return false;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);

            // Only the forward key is written, so the backward value is not part of this action.
            set.SetDouble(40965, 11, item);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 추세선 예측 (뒤로) 
    /// </summary>
    class TrendlineForecastBackwardActor : HclFrameActor
    {
        /// <summary>
        /// Same as the forward actor but with key 40966; text "1.5" sends 1.5 under 40966 and
        /// nothing under 40965.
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

            ITalretecTextEditable textEdit = args.Sender as ITalretecTextEditable;
            if (textEdit == null)
            {
                return false;
            }

            string value = textEdit.Text;
            double item = 0;
            if (!double.TryParse(value, out item))
            {
                return false;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);

            set.SetDouble(40966, 11, item);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 절편
    /// </summary>
    class TrendlineInterceptActor : HclFrameActor
    {
        /// <summary>
        /// IsChecked is nullable, so an indeterminate box (null) counts as unchecked and sends 0
        /// under 40967.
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

            ITalretecCheckable checkbox = args.Sender as ITalretecCheckable;
            if (checkbox == null)
            {
                return false;
            }

            bool value = (checkbox.IsChecked == true);
            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);
            // Only the 1 or 0 flag under 40967 is sent; the intercept value under 40968 is left
            // out of this action.
            set.SetUInt(40967, 9, value ? 1 : 0);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 절편의 값
    /// </summary>
    class TrendlineInterceptValueActor : HclFrameActor
    {
        /// <summary>
        /// Writes the intercept value under 40968 and also 1 under 40967, the key the intercept
        /// check box uses, so entering a value turns the intercept option on. Unparsable text
        /// returns false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecTextEditable textEdit = args.Sender as ITalretecTextEditable;
            if (textEdit is null)
            {
                return false;
            }

            double item = 0;
            if (!double.TryParse(textEdit.Text, out item))
            {
                return false;
            }

            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);
            set.SetUInt(40967, 9, 1);
            // Text "2" sends 1 under 40967 and 2.0 under 40968 in one action.
            set.SetDouble(40968, 11, item);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - 수식 표시
    /// </summary>
    class TrendlineDisplayEquationActor : HclFrameActor
    {
        /// <summary>
        /// The equation display flag goes under 40969 as 1 or 0, with a null IsChecked treated as
        /// 0.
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

            ITalretecCheckable checkbox = args.Sender as ITalretecCheckable;
            if (checkbox == null)
            {
                return false;
            }

            bool value = (checkbox.IsChecked == true);
            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);
            set.SetUInt(40969, 9, value ? 1 : 0);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    /// <summary>
    /// 추세선 - R-제곱값 표시
    /// </summary>
    class TrendlineDisplayRSquaredActor : HclFrameActor
    {
        /// <summary>
        /// The R-squared display flag goes under 40970, with the same null-as-unchecked rule as the
        /// other check boxes.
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

            ITalretecCheckable checkbox = args.Sender as ITalretecCheckable;
            if (checkbox is null)
            {
                return false;
            }

            bool value = (checkbox.IsChecked == true);
            TalretecParameterSet SetValue = new TalretecParameterSet(SetId);
            TalretecParameterSet set = new TalretecParameterSet(40977);
            set.SetUInt(40970, 9, value ? 1 : 0);
            SetValue.SetItemSet(40977, set);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            set.Dispose();
            set = null;
            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }
}
