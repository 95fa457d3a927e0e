namespace Hcl.Actor.Edit
{
    /// <summary>
    /// 한셀 뷰어 "ShowClipBoardWS" 기능의 함수입니다.
    /// </summary>
    internal class ShowClipBoardWSActor : HclWorkspaceViewActor
    {
        /// <summary>
        /// Binds the base workspace-view behaviour to the clipboard panel.
        /// </summary>
        public ShowClipBoardWSActor()
        {
            WorkspaceId = HclDefine.CtrlId.IDC_CLIPBOARD_WORKSPACE;
        }
    }
}
