/*
 * Returns whichever editing workspaces are currently shown to their starting settings, then asks
 * the engine to reset the after image. Each workspace is looked up by the same id string as the
 * matching ShowWorkspaceActor enum member, and a workspace that is missing or hidden is skipped.
 * Run reports true whatever ResetAfterImage returns.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace HanPhoto.Actor
{
    class ResetButtonActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            bool result = false;
            WorkspaceItem workspaceItem;

            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_AdjustmentWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    // 리셋버튼을 눌러도 슬라이드바의 값은 0이 게속 되는 이슈값 수정
                    HanPhotoSimpleAdjust hanPhotoSimpleAdjust = new HanPhotoSimpleAdjust();
                    // The reset path passes an adjustment id of -1, step 0 and the expand flag
                    // off. The expander and list actors instead pass a real ExpanderId and a
                    // selected step.
                    hanPhotoSimpleAdjust.ProgressAdjustView(-1, 0, false);
                }
            }

            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_TransparencyWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    // These are the values the reset restores for transparency: feather 3,
                    // tolerance 15.0 and adjacent-area selection on. The feather, tolerance and
                    // adjacent-area actors change these same three settings.
                    HanPhotoApp.Instance.PhotoEngineSite.SetFeatherValue(3);
                    HanPhotoApp.Instance.PhotoEngineSite.SetToleranceValue(15.0);
                    HanPhotoApp.Instance.PhotoEngineSite.SetContiguousValue(true);
                }
            }
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_OutFocusingWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    HanPhotoApp.Instance.PhotoEngineSite.InitOutFocus();
                }
            }
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    // Passing true as the second argument to Find locates the ruler control. The
                    // as cast gives null if the control is absent or of another type, and
                    // InitRuler then throws.
                    HanPhoto.Control.HanPhotoRuler hanPhotoRuler = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenRuler", true) as HanPhoto.Control.HanPhotoRuler;
                    
                    hanPhotoRuler.InitRuler();

                    HanPhotoApp.Instance.PhotoEngineSite.InitStraighten();
                }
            }
            // Runs after all the per-workspace resets, even when no workspace is shown.
            result = HanPhotoApp.Instance.PhotoEngineSite.ResetAfterImage();
            return true;
        }

        public void Dispose()
        {
        }

        #endregion

    }
}
