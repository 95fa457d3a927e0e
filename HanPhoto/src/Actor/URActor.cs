/*
 * Base for the undo and redo actors. Run passes straight to OnRun, which the subclasses override
 * to call the engine's Undo or Redo and then Reset. Reset re-initialises the controls of whichever
 * of the adjustment, out-of-focus and straighten workspaces are shown. It calls the engine's
 * ResetSignal once for each workspace it re-initialises. Unlike ShowWorkspaceActor, no frame
 * update follows Run.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace HanPhoto.Actor
{
    class URActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            return OnRun(args);
        }

        /// <summary>
        /// With this default returning false, a URActor used without a subclass does nothing and
        /// reports failure.
        /// </summary>
        protected virtual bool OnRun(RunEventArgs args)
        {
            return false;
        }

        /// <summary>
        /// Undo / Redo 시 구성요소 초기화
        /// </summary>
        protected void Reset()
        {
            // The transparency workspace is not checked here, so its feather, tolerance and
            // adjacent-area settings stay as they are after an undo or redo.
            WorkspaceItem workspaceItem;
            
            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_AdjustmentWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    // A new HanPhotoSimpleAdjust is created for each reset. ResetSignal runs only
                    // after the workspace's own Init.
                    HanPhotoSimpleAdjust hanPhotoSimpleAdjust = new HanPhotoSimpleAdjust();
                    hanPhotoSimpleAdjust.Init();
                    HanPhotoApp.Instance.PhotoEngineSite.ResetSignal();
                }
            }

            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_OutFocusingWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    HanPhotoApp.Instance.PhotoEngineSite.InitOutFocus();
                    HanPhotoApp.Instance.PhotoEngineSite.ResetSignal();
                }
            }

            workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenWorkspace", false) as WorkspaceItem;
            if (null != workspaceItem)
            {
                // 워크스페이스가 화면에 보이는 상태라면
                if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                {
                    // Same ruler lookup as ResetButtonActor. The as cast gives null if the control
                    // is missing, and InitRuler would then throw.
                    HanPhoto.Control.HanPhotoRuler hanPhotoRuler = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenRuler", true) as HanPhoto.Control.HanPhotoRuler;

                    hanPhotoRuler.InitRuler();
                    
                    HanPhotoApp.Instance.PhotoEngineSite.InitStraighten();
                    HanPhotoApp.Instance.PhotoEngineSite.ResetSignal();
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
