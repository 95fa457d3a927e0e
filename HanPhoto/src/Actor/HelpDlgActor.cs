/*
 * Opens context help for the photo editor. Run picks a resource folder name by matching the host
 * application's display name. It builds a help page path from a fixed prefix plus the page of
 * whichever editing workspace is shown. It then hands both to HelpUtil.DoDlgHelp, together with a
 * resource directory under the executable's folder. CheckParentAppName and CheckWorkspace write
 * through ref parameters, so the caller's starting values matter: appName begins empty, and
 * relativeHelp must already hold the prefix before CheckWorkspace appends to it.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace HanPhoto.Actor
{
    class HelpDlgActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            string appName = "";
            string relativeHelp = "";
            // If AppName matches none of the localized names, appName keeps the value it came in
            // with.
            CheckParentAppName(ref appName);

            relativeHelp = "/menu/insert/photo_editor_";
            // This must follow the prefix assignment, because CheckWorkspace only appends. For
            // example, a shown transparency workspace turns the prefix into
            // "/menu/insert/photo_editor_transparency.htm".
            CheckWorkspace(ref relativeHelp);

            // No separator is inserted between ExeDir and "Resource". The app folder name and a
            // trailing backslash come after it.
            string addPath = string.Format("{0}Resource\\{1}\\", Talretec.Controls.Manager.PathManager.ExeDir, appName);

            HelpUtil.DoDlgHelp(HanPhotoApp.Instance.FrameEngine.ControlEngine, relativeHelp, appName, addPath);
            return true;
        }

        private void CheckParentAppName(ref string appName)
        {
            // Each branch looks up a localized name through the control engine's string manager
            // and compares it with AppName using ordinal, case-sensitive string equality. The
            // first match sets appName, and the remaining branches are skipped.
            if (HanPhotoApp.AppName.Equals(HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetString("IDS_Hwp", false)))
            {
                appName = "Hwp";
            }
            else if (HanPhotoApp.AppName.Equals(HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetString("IDS_MelvaNor", false)))
            {
                appName = "MelvaNor";
            }
            else if (HanPhotoApp.AppName.Equals(HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetString("IDS_HCell", false)))
            {
                appName = "HCell";
            }
            else if (HanPhotoApp.AppName.Equals(HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetString("IDS_HWord", false)))
            {
                appName = "Hword";
            }
        }

        /// <summary>
        /// 현재 열려있는 워크스페이스에 따라 도움말 URL을 정의
        /// </summary>
        /// <param name="relativeHelp"></param>
        private void CheckWorkspace(ref string relativeHelp)
        {
            // Checks the adjustment, transparency, out-of-focus and straighten workspaces in that
            // order, and appends the page for each one that is found and shown. If none is shown,
            // relativeHelp keeps just the prefix. If several were shown, their page names would be
            // joined in that order.
            Talretec.Controls.Views.WorkspaceItem workspaceItem;

            // 보정 워크스페이스가 현재 열려있는지 확인
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_AdjustmentWorkspace", false) as Talretec.Controls.Views.WorkspaceItem;
            if (null != workspaceItem)
            {
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    relativeHelp += "calibration.htm";
                }
            }

            // 투명레이어 워크스페이스가 열려있는지 확인
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_TransparencyWorkspace", false) as Talretec.Controls.Views.WorkspaceItem;
            if (null != workspaceItem)
            {
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    relativeHelp += "transparency.htm";
                }
            }

            // 흐리기 워크스페이스가 열려있는지 확인
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_OutFocusingWorkspace", false) as Talretec.Controls.Views.WorkspaceItem;
            if (null != workspaceItem)
            {
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    relativeHelp += "defocus.htm";
                }
            }

            // 방향 보정 워크스페이스가 열려있는지 확인
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenWorkspace", false) as Talretec.Controls.Views.WorkspaceItem;
            if (null != workspaceItem)
            {
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    relativeHelp += "straighten.htm";
                }
            }
        }

        #endregion

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
