/*
 * Base actors for list, multi-select and number widgets that turn the widget's current value into
 * a parameter set and execute the command's action with it. The select and multi-select bases map
 * the sender's id to a group index and take the item index from the widget. They then ask the
 * current frame's UIHelper for a set by ParameterType, group and item. The number base leaves
 * building the set from the value to subclasses. A null set means the action runs without
 * parameters, and a non-null set is disposed right after execution.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;

using HclAppModule;
using BriraTor;

namespace Hcl.Actor
{
    internal abstract class HclSelectEditableActor : HclFrameActor
    {
        /// <summary>
        /// Passed to UIHelper.GetParameterSet to choose the kind of set; subclasses assign it.
        /// </summary>
        protected HclAppModule.ParameterType ParameterType
        {
            get;
            set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

	        ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
	        if (sender == null)
            {
                return false;
            }

            // Subclasses map the widget id to a group; -1 rejects the widget, and the default puts
            // every id in group 0.
            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }

            // A selected index of -1 means nothing is selected, so the run fails.
            int itemIndex = sender.SelectedIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            // Hook that can rewrite both indices before they are used; the default leaves them
            // unchanged.
            OnModifyIndex(sender as Talretec.Controls.Widgets.Widget, sender.Id, ref groupIndex, ref itemIndex);

            TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);
            int actionId = OnGetActionId(groupIndex, itemIndex);

            // The parent view is updated before the action runs; both casts require the sender to
            // be a View.
            ParentControllUpdate((Talretec.Controls.Views.View)((Talretec.Controls.Views.View)args.Sender).Parent, groupIndex, itemIndex);

            // An action id of -1 skips execution, but the run still returns true.
            if (actionId != -1)
            {
                if (set == null)
                {
                    HclActionManager.GetInstance().ExecuteAction(Marker, actionId);
                }
                else
                {
                    HclActionManager.GetInstance().ExecuteAction(Marker, actionId, set);
                    set.Dispose();
                    set = null;
                }
            }

            return true;
        }

        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual void OnModifyIndex(Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
        }

        protected virtual TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            return uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
        }

        /// <summary>
        /// The default returns ActionId unless nothing is selected.
        /// </summary>
        protected virtual int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }

            return ActionId;
        }

        protected virtual bool IsMenuItem()
        {
            return false;
        }

        protected virtual void ParentControllUpdate(Talretec.Controls.Views.View parent, int groupIndex, int itemIndex)
        {
        }
    }

    internal abstract class HclMultiSelectEditableActor : HclFrameActor
    {
        protected HclAppModule.ParameterType ParameterType
        {
            get;
            set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            // Runs whose command type CommandTypeUtil.IsPrevious accepts are rejected before
            // anything else.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            ITalretecMultiSelectEditable sender = args.Sender as ITalretecMultiSelectEditable;
            if (sender == null)
            {
                return false;
            }

            int groupIndex = OnGetGroupIndex(sender.Id);
            if (groupIndex == -1)
            {
                return false;
            }

            // Uses ExecuteIndex rather than the selection, and unlike the single-select base it
            // does not check for a -1 action id.
            int itemIndex = sender.ExecuteIndex;
            if (itemIndex == -1)
            {
                return false;
            }

            TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);

            int actionId = OnGetActionId(groupIndex, itemIndex);
            if (set == null)
            {
                HclActionManager.GetInstance().ExecuteAction(Marker, actionId);
            }
            else
            {
                HclActionManager.GetInstance().ExecuteAction(Marker, actionId, set);
                set.Dispose();
                set = null;
            }

            // The widget's selection is replaced with an empty list after every executed run.
            sender.SelectedIndexes = new System.Collections.Generic.List<int>();
            return true;
        }

        protected virtual int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected virtual TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            return uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
        }

        protected virtual int OnGetActionId(int groupIndex, int itemIndex)
        {
            return ActionId;
        }
    }

    internal abstract class HclNumberEditableActor : HclFrameActor
    {
        protected abstract TalretecParameterSet OnGetParameterSet(double value);

        protected override bool OnRun(RunEventArgs args)
        {
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            ITalretecNumberEditable sender = args.Sender as ITalretecNumberEditable;
            if (sender == null)
            {
                return false;
            }

            // The current number is passed through as is; subclasses decide how to convert and
            // store it.
            double value = sender.Value;

            TalretecParameterSet set = OnGetParameterSet(value);
            if (set == null)
            {
                HclActionManager.GetInstance().ExecuteAction(Marker, ActionId);
            }
            else
            {
                HclActionManager.GetInstance().ExecuteAction(Marker, ActionId, set);
                set.Dispose();
                set = null;
            }

            return true;
        }
    }
}
