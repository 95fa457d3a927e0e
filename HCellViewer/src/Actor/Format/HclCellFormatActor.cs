/*
 * Handles the cell-format controls: the number-format combo, border colour, border style and
 * border pattern lists, and the font name and size combos. CellFormatComboActor and
 * FontSizeComboActor follow the same cycle: create an action, fill a parameter set with
 * GetDefault, overwrite some values, then Execute, with the action disposed on every exit after it
 * is created. The font combos share a sheet-protection flag that OnIsEnabled writes and
 * FontSizeComboActor.OnRun reads, so the enable check must run before the run for the flag to be
 * current.
 */
using System;

using HclAppModule;

using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Actor.Format
{
    class CellFormatComboActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return false;


            // Action 53889 is built on the current frame, and each return path from here on
            // disposes it.
            var action = frame.CreateAction(53889);
            if (action == null)
                return false;


            var set = new TalretecParameterSet(1098);
            if (set == null)
            {
                action.Dispose();
                action = null;
                return false;
            }

            // GetDefault fills the set with the action's current values; only after it succeeds
            // are any values overwritten.
            if (!action.GetDefault(set))
            {
                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }
                action.Dispose();
                action = null;
                return false;
            }

            // When the set has no 23041 sub-set, nothing is changed and the action runs with the
            // defaults just read.
            var sheetSet = set.GetItemSet(23041);
            if (sheetSet != null)
            {
                var sender = args.Sender as ITalretecSelectEditable;
                if (sender == null)
                {
                    if (set != null)
                    {
                        set.Dispose();
                        set = null;
                    }
                    action.Dispose();
                    action = null;
                    return false;
                }

                HclDocProxy docProxy = HclApp.Instance.Current.DocProxy;
                if(docProxy == null)
                {
                    if (set != null)
                    {
                        set.Dispose();
                        set = null;
                    }
                    action.Dispose();
                    action = null;
                    return false;
                }

                // The combo's selected index is passed straight to the document proxy as the
                // format index.
                string newFormat = docProxy.GetDefValueFormat(sender.SelectedIndex);

                //표시형식 root노드 flag set
                set.SetInt(23073, 2, 1);

                // The sub-set gets its own flag write plus the new format string before the outer
                // set goes to Execute.
                sheetSet.SetInt(16705, 2, 1);
                sheetSet.SetString(16449, newFormat);
            }

            // On success, the set is disposed here and the action below; on failure, the action is
            // disposed and false is returned.
            if (action.Execute(set))
            {
                set.Dispose();
                set = null;
            }
            else
            {
                action.Dispose();
                action = null;
                return false;
            }

            action.Dispose();
            action = null;

            return true;
        }
    }

    /// <summary>
    /// Passes property id 103u and true to its base, as CellBorderColorListActor does, plus a fixed
    /// colour value.
    /// </summary>
    class CellBorderColorDefaultActor : HclDefaultColorActor
    {
        public CellBorderColorDefaultActor()
            : base(103u, true, 0xDFFFFFFFu)
        {
        }
    }

    class CellBorderColorListActor : HclColorPickerActor
    {
        public CellBorderColorListActor()
            : base(103u, true)
        {
        }
    }

    class CellBorderStyleListActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null) return false;

            ITalretecSelectEditable select = args.Sender as ITalretecSelectEditable;
            if (select == null) return false;

            // An index of -1 means nothing is selected, so neither the app property nor the
            // document is touched.
            int sel = select.SelectedIndex;
            if (sel == -1) return false;

            // The selection is written both to app property 127u and to the document proxy, so
            // both hold the same border type.
            HclApp.Instance.AppProperty.SetProperty(127u, sel);
            HclApp.Instance.Current.DocProxy.SetCurrentBorderType(sel);

            return true;
        }
    }

    class CellBorderListActor : HclSelectEditableActor
    {
        /// <summary>
        /// Member order is the item index in the list; the fifteen members map in order to 53905
        /// through 53919, so index 9 (All) gives 53914.
        /// </summary>
        public enum Border
        {
            None,
            Bottom,
            Left,
            Right,
            BottomDouble,
            BottomThick,
            TopBottom,
            TopBottomDouble,
            TopBottomThick,
            All,
            Outline,
            OutlineThick,
            HorzInside,
            VertInside,
            Cross
        }

        #region Action

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Unlike the condition-format lists, every border item gets a new set with id 1539
            // rather than 0.
            return new TalretecParameterSet(1539);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            switch (itemIndex)
            {
                case (int)Border.None:
                    return 53905;
                case (int)Border.Bottom:
                    return 53906;
                case (int)Border.Left:
                    return 53907;
                case (int)Border.Right:
                    return 53908;
                case (int)Border.BottomDouble:
                    return 53909;
                case (int)Border.BottomThick:
                    return 53910;
                case (int)Border.TopBottom:
                    return 53911;
                case (int)Border.TopBottomDouble:
                    return 53912;
                case (int)Border.TopBottomThick:
                    return 53913;
                case (int)Border.All:
                    return 53914;
                case (int)Border.Outline:
                    return 53915;
                case (int)Border.OutlineThick:
                    return 53916;
                case (int)Border.HorzInside:
                    return 53917;
                case (int)Border.VertInside:
                    return 53918;
                case (int)Border.Cross:
                    return 53919;
            }

            return -1;
        }

        /// <summary>
        /// The empty body means the base implementation is not run for this list.
        /// </summary>
        protected override void ParentControllUpdate(Talretec.Controls.Views.View parent, int groupIndex, int itemIndex)
        {
        }

        #endregion
    }

    class FontNameSizeComboActor : HclFrameActor
    {
        /// <summary>
        /// Written by OnIsEnabled and read by FontSizeComboActor.OnRun; it holds the result of the
        /// most recent enable check.
        /// </summary>
        protected bool isSheetProtected = false;

        protected override bool OnIsEnabled(HclCommand command)
        {
            var docProxy = HclApp.Instance.Current.DocProxy;
            if (docProxy == null)
                return false;

            // Cleared on each check, so an earlier protected result does not linger when no
            // protection is reported.
            isSheetProtected = false;

            // A protected sheet keeps the combo enabled instead of deferring to the base check;
            // the flag then makes a later run undo the edit.
            if (docProxy.GetEnableSheetProtection(4)
                || docProxy.GetEnableSheetProtection(1))
            {
                isSheetProtected = true;
                return true;
            }

            return base.OnIsEnabled(command);
        }
    }

    class FontNameComboActor : FontNameSizeComboActor
    {
        private const int maxCount = 10;
    }

    class FontSizeComboActor : FontNameSizeComboActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var sender = args.Sender as SpinCombo;
            if (sender == null)
                return false;

            // With the sheet protected, the spin value is put back to its old value and the change
            // is reported as not run.
            if (isSheetProtected)
            {
                sender.Value = sender.GetImpl().OldValue;
                return false;
            }

            HclDocProxy docProxy = HclApp.Instance.Current.DocProxy;
            bool record = false;
            // For previous-type commands, recording is paused and record is set, and every later
            // exit resumes recording. Without a document proxy, the command fails before anything
            // is paused.
            if (Talretec.Controls.CommandTypeUtil.IsPrevious(args.CommandType))
            {
                if (docProxy != null)
                {
                    docProxy.PauseRecord(true);
                    record = true;
                }
                else
                {
                    return false;
                }
            }

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                if (record && docProxy != null)
                {
                    docProxy.PauseRecord(false);
                }
                return false;
            }

            // When the combo has no single value, Right and Left run actions 34068 and 34067 on
            // the frame's marker instead of setting a size. A nonzero DoAction result counts as
            // failure, and any other command type returns false.
            if (sender.IsDontCare)
            {
                if (record && docProxy != null)
                {
                    docProxy.PauseRecord(false);
                }

                if (args.CommandType == CommandType.Right)
                {
                    if(HclActionManager.GetInstance().DoAction(frame.FrameProxy.GetMarker(), 34068) != 0)
                        return false;

                    return true;
                }
                else if (args.CommandType == CommandType.Left)
                {
                    if (HclActionManager.GetInstance().DoAction(frame.FrameProxy.GetMarker(), 34067) != 0)
                        return false;

                    return true;
                }

                return false;
            }

            // ActionId and SetId are inherited members, so this method does not decide which
            // action and set are used.
            var action = frame.CreateAction(ActionId);
            if (action == null)
            {
                if (record && docProxy != null)
                {
                    docProxy.PauseRecord(false);
                }
                return false;
            }

            var set = new TalretecParameterSet(SetId);
            if (!action.GetDefault(set))
            {
                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }
                action.Dispose();
                action = null;
                if (record && docProxy != null)
                {
                    docProxy.PauseRecord(false);
                }
                return false;
            }

            // The spin value is formatted with unit None and the default precision, parsed back to
            // a double, then scaled by 100 and rounded; for example, 10.5 becomes 1050 in field
            // 28421.
            double value = Convert.ToDouble(Talretec.Controls.Native.UnitTypeConverter.ValueToString(sender.Cur, Talretec.Controls.UnitType.None, sender.BaseUnit, Talretec.Controls.Widgets.DefaultPrecision.GetDefaultPrecision(Talretec.Controls.UnitType.None, false), sender.Ratio));
            value *= 100;

            set.SetInt(28421, 4, (int)Math.Round(value));

            // The set and action are disposed and recording is resumed whatever Execute returns,
            // and that result is passed back.
            bool isSuccess = action.Execute(set);
            if (set != null)
            {
                set.Dispose();
                set = null;
            }
            action.Dispose();
            action = null;

            if (record && docProxy != null)
            {
                docProxy.PauseRecord(false);
            }

            return isSuccess;
        }
    }
}
