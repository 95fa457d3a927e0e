/*
 * Runs this command's action through defaults, a subclass adjustment and its dialog. GetDefault
 * fills the set, OnModify edits it, and the action executes only when the dialog returns IDOK. The
 * action, context and set are disposed afterwards.
 */
using Talretec.Controls;
using Hwp.Dlg;
using HwpAppModule;
using HwpEngineWrapper;
using HwpDialogModule;
using BriraTor;

namespace Hwp.Actor
{
    /// <summary>
    /// 상속받은 클래스에서 OnModify 함수만 구현시키는 추상 클래스
    /// </summary>
    internal abstract class HwpModifySetActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current == null)
                return false;

            HwpAction action = null;
            TalretecParameterSet set = null;
            bool result = true;
            // When ActionId is -1, nothing runs and the result is true.
            if (ActionId != -1)
            {
                action = new HwpAction(HwpActionManager.GetInstance());
                var actioncontext = new HwpActionContext(ActionId);
                HwpActionManager.GetInstance().CreateAction(action, actioncontext);
                if (action == null)
                {
                    if (actioncontext != null)
                        actioncontext.Dispose();
                    return false;
                }
                
                // The set is created for the action's own set id, so OnModify edits the same set
                // that the dialog and Execute use.
                set = new TalretecParameterSet(action.GetSetId());

                result = action.GetDefault(actioncontext, set);
                if (result)
                {
                    OnModify(args, set);
                    // A cancelled dialog skips Execute but keeps the result from GetDefault, so
                    // the run still reports true.
                    if (action.PopupDlg(actioncontext, set) == Talretec.Controls.Framework.IDOK)
                    {result = action.Execute(actioncontext, set);}
                }
                action.Dispose();
                actioncontext.Dispose();

                set.Dispose();
                set = null;
            }
            return result;
        }

        #region 함수
        /// <summary>
        /// 명령의 이름이 수정된 SetName에 따라 이름을 재구성
        /// </summary>
        virtual protected void OnModify(RunEventArgs args, TalretecParameterSet set)
        {
        }

        virtual protected bool OnPopupDlg(TalretecAction action, TalretecParameterSet set)
        {
            return (action.PopupDlg(set) == Talretec.Controls.Framework.IDOK);
        }
        #endregion
    }
}
