using Talretec.Foundation.Interface;
using Hwp.Dlg;
using HwpAppModule;
using HwpEngineWrapper;
using BriraTor;

namespace Hwp.Actor
{
    /// <summary>
    /// 갤러리를 클릭했을 때 실행하며 ITalretecSelectEditable 을 구현한 위젯을 사용하는 Actor 의 추상 클래스
	/// 컨트롤러에서 notify를 직접 인자로 호출하는 경우에 사용하십시오.
    /// </summary>
    internal abstract class HwpSelectEditableGallaryActor : HwpFrameActor
    {
        #region 속성
        /// <summary>
        /// Reserved for subclasses to set. It is not read in this class.
        /// </summary>
        protected ParameterType ParameterType { get; set; }
        #endregion

        #region OnXXX 휹쨦
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
                return false;

            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return false;

            ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
            if (selectEditable == null)
                return false;

            // 그룹 인덱스를 얻어옴
            int groupIndex = OnGetGroupIndex(selectEditable);

            // 아이템 인덱스를 얻어옴
            int itemIndex = OnGetItemIndex(selectEditable);

            // Either index at -1 means nothing is selected, so nothing runs.
            if (groupIndex == -1 || itemIndex == -1)
                return false;

            // 상황에 따라서 액션을 변경할 수 있도록 할 수 있도록 함.
            int linkSetId = HwpGallaryManager.Instance.GetLinkedActionSetId(ActionId);
            int actionId = OnGetActionId(groupIndex, itemIndex);
			int option = HwpGallaryManager.Instance.GetOption(ActionId);
            TalretecParameterSet set = null;

            // An action id of 0 means there is no linked action, so nothing runs.
            if (actionId == 0)
                return false;
            
            // With a linked set id, the action runs with a default set adjusted for the item.
            // Otherwise the plain action is dispatched.
            if (linkSetId != 0)
            {
				set = new TalretecParameterSet(linkSetId);
                if (set != null)
                {
                    HwpEngineWrapper.HwpAction action = new HwpEngineWrapper.HwpAction(HwpEngineWrapper.HwpActionManager.GetInstance());
                    //Dispatch 전 FindAction으로 잘못된 actionid로 command가 날라가는 것을 막음
                    if (HwpEngineWrapper.HwpActionManager.GetInstance().FindAction(action, actionId))
                    {
                        HwpEngineWrapper.HwpActionContext actionContext = new HwpEngineWrapper.HwpActionContext(actionId);

                        action.CreateArgument(actionContext);

                        bool result = action.GetDefault(actionContext, set);

                        if (result)
                        {
                            // Set 값 수정
                            OnGetParameterSet(ref set, groupIndex, itemIndex);

                            // With the popup option set, a dialog result of 2 cancels Execute.
                            if((option & (int)HWP_ACTION_DISPATCH_OPTION.HWP_ACTION_DISPATCH_OPTION_POPUP) != 0)
                            {
                                if (action.PopupDlg(actionContext, set) == 2)
                                    result = false;
                            }

                            if(result)
                                action.Execute(actionContext, set);
                        }

                        // The context exists only when FindAction succeeded. The action and the
                        // set are handled outside that branch.
                        actionContext.Dispose();
                        actionContext = null;
                    }
                    action.Dispose();
                    action = null;

                    if (set != null)
                    {
                        set.Dispose();
                        set = null;
                    }
                }
            }
            else
            {
                hwpFrame.DoAction(actionId);
            }

            // 미리보기 중일 경우 취소
            if (hwpFrame.FrameMode == HwpDef.FrameModeFlag.Preview)
            {
                hwpFrame.FrameProxy.DoPreviewAction((int)HwpDef.ActionID.PreviewCancel);
            }

            OnSetRecentIndex(selectEditable.Id, groupIndex, itemIndex);

			// 이미지 선택을 동일하게 두 번하면, 이미지 선택 다이얼로그가 두 번 호출되는 이슈.
			((ITalretecSelectable)selectEditable).SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// 선택된 그룹의 인덱스를 얻어옴
        /// </summary>
        virtual protected int OnGetGroupIndex(ITalretecSelectEditable selectEditable)
        {
            return HwpGallaryManager.Instance.GetGroupIndex(ActionId, selectEditable.Id);
        }

        /// <summary>
        /// 선택된 그룹의 인덱스와 아이템 인덱스에 해당하는 ParameterSet 을 얻어옴
        /// </summary>
        virtual protected bool OnGetParameterSet(ref TalretecParameterSet set, int groupIndex, int itemIndex)
        {
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return false;

            return hwpFrame.GetUIHelper().GetItemSet(ActionId, groupIndex, itemIndex, set);
        }

        /// <summary>
        /// 선태된 그룹의 인덱스와 아이템 인덱스에 해당하는 ActionID 를 얻어옴
        /// </summary>
        virtual protected int OnGetActionId(int groupIndex, int itemIndex)
        {
            return HwpGallaryManager.Instance.GetLinkedActionId(ActionId);
        }

        /// <summary>
        /// 선택된 아이템의 인덱스를 얻어옴
        /// </summary>
        virtual protected int OnGetItemIndex(ITalretecSelectEditable selectEditable)
        {
            return selectEditable.SelectedIndex;
        }

		/// <summary>
		/// 최근 선택된 그룹, 아이템의 인덱스를 갤러리에 저장함
		/// </summary>
		virtual protected void OnSetRecentIndex(string id, int groupIndex, int itemIndex)
		{
		}
		
        #endregion
    }
}
