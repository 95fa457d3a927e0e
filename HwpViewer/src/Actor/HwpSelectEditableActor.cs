/*
 * Applies a selection from a list-like widget. It finds the selected group and item, lets
 * subclasses adjust them, fetches a parameter set for that pair from the UI helper and runs the
 * action for it. With no set, the action runs by id alone; with a set, the action is looked up
 * first and executed with it. The chosen item is kept in DataItem for subclasses.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwpAppModule;
using HwpEngineWrapper;
using BriraTor;

namespace Hwp.Actor
{
    /// <summary>
    /// ITalretecSelectEditable 을 구현한 위젯에서 사용하는 Actor 의 추상 클래스
    /// </summary>
    internal abstract class HwpSelectEditableActor : HwpFrameActor
    {
        #region 속성
        /// <summary>
        /// Selects which group of parameter sets the UI helper returns in OnGetParameterSet.
        /// </summary>
        protected ParameterType ParameterType { get; set; }
        /// <summary>
        /// Set only in OnRun, from the item index after subclass adjustment.
        /// </summary>
        protected ITalretecData DataItem { get; set; }
        #endregion

        #region OnXXX 휹쨦
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
                return false;

            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return false;

            ITalretecSelectEditable selectEditable = null;
            // Menu items carry the editable widget in AddedDatas[1] rather than as the sender.
            if (IsMenuItem())
                selectEditable = args.AddedDatas[1] as ITalretecSelectEditable; // TalretecMenuItemFlipView
            else
                selectEditable = args.Sender as ITalretecSelectEditable;

            if (selectEditable == null)
                return false;

            // A group index of -1 from the subclass stops the run with false.
            int groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
                return false;
            
            int itemIndex = selectEditable.SelectedIndex;

            // Subclasses may rewrite both indexes here, before they are used to read DataItem, the
            // set and the action id.
            OnModifyIndex(selectEditable as Widget, selectEditable.Id, ref groupIndex, ref itemIndex);            

            // Index -1 is excluded, and DataItem keeps its earlier value in that
            // case.
            if(itemIndex >= 0)
            {
                DataItem = selectEditable.GetItemAt(itemIndex);
            }

            // Called even when itemIndex is -1; the default action id is then -1, so nothing runs
            // and the result is true.
            TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);
            int actionID = OnGetActionId(groupIndex, itemIndex);

            bool bResult = true;
            if (actionID != -1)
            {
                if (set == null)
                {
                    // With no parameter set, the frame runs the action by id alone.
                    hwpFrame.DoAction(actionID);
                }
                else
                {
                    HwpAction action = new HwpAction(HwpActionManager.GetInstance());
                    //Dispatch 전 FindAction으로 잘못된 actionid로 command가 날라가는 것을 막음
                    if (HwpActionManager.GetInstance().FindAction(action, actionID))
                    {
                        HwpActionContext actionContext = new HwpActionContext(actionID);

                        // The argument is created on the context before Execute receives the set.
                        action.CreateArgument(actionContext);

                        if (bResult)
                            bResult = action.Execute(actionContext, set);

                        actionContext.Dispose();
                        actionContext = null;
                    }
                    // The set is disposed whether or not FindAction succeeded.
                    set.Dispose();
                    set = null;

                    action.Dispose();
                    action = null;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Defaults to group 0; override to map the widget id to a group, or return -1 to refuse
        /// the selection.
        /// </summary>
        virtual protected int OnGetGroupIndex(string id)
        {
            return 0;
        }

        virtual protected void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
        }

        virtual protected TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return null;

            HwpUIHelper uiHelper = hwpFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            return uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
        }

        /// <summary>
        /// Maps an item index of -1 to action -1 and any other index to ActionId, so item 3 gives
        /// ActionId.
        /// </summary>
        virtual protected int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return -1;
            else
                return ActionId;
        }

        /// <summary>
        /// Override to return true when the widget comes from a menu item; this changes where OnRun
        /// looks for it.
        /// </summary>
        virtual protected bool IsMenuItem()
        {
            return false;
        }
        #endregion
    }
}
