/*
 * Base for the actors that open one of the four editing workspaces. Run calls the subclass's
 * OnRun, and only when that returns true does it call Framework.Update(16, false), so each
 * successful switch ends with one refresh. The shown subclasses call ResetImage first, to settle
 * any pending reset of the image, and then ShowWorkspace, which shows the requested workspace and
 * hides the rest. Workspaces are found by enum member name. The last one looked up is kept in a
 * static field that every subclass shares.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace HanPhoto.Actor
{
    class ShowWorkspaceActor : IActor
    {
        /// <summary>
        /// Member names double as the workspace ids passed to WorkspaceManager.Find, so renaming
        /// one breaks the lookup. Enum.GetNames lists them in value order, Adjustment first and
        /// Straighten last.
        /// </summary>
        protected enum WorkspaceType
        {
            IDC_AdjustmentWorkspace = 0,
            IDC_TransparencyWorkspace,
            IDC_OutFocusingWorkspace,
            IDC_StraightenWorkspace
        }

        /// <summary>
        /// Being static, this field is shared by all instances and subclasses. It holds only the
        /// most recent lookup, and Dispose on any instance clears it for all of them.
        /// </summary>
        private static WorkspaceItem workspaceItem = null;

        #region IActor 멤버

        /// <summary>
        /// If OnRun returns false, as the base OnRun does, no update is made and false is passed
        /// back.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            // 모든 액터는 Run 이 마지막에 수행되므로 여기에서
            // Workspace를 Update 처리한다.
            bool result = OnRun(args);
            if (result)
                HanPhotoApp.Framework.Update(16, false);
            return result;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            return false;
        }

        /// <summary>
        /// Takes one of two paths, chosen by the engine's reset-button signal. With the signal set,
        /// the user is shown the IDS_ApplyTip message: a reply of 6 restores the before image, and
        /// any other reply resets the after image. With no signal, each shown out-of-focus or
        /// straighten workspace has its after image reset before the switch.
        /// </summary>
        protected void ResetImage(WorkspaceType workspaceType)
        {
            bool bFlag = HanPhotoApp.Instance.PhotoEngineSite.GetResetButtonSignal();
            if (bFlag)      // Reset Button 일때
            {
                if (HanPhotoApp.Framework.WarningMessageUsingKey("IDS_ApplyTip", string.Empty, 4) != 6)
                {
                    // 아니오일 때
                    HanPhotoApp.Instance.PhotoEngineSite.ResetAfterImage();
                }
                else
                {
                    // 예일 경우
                    HanPhotoApp.Instance.PhotoEngineSite.ResetBeforeImage();

                    // 흐림효과 워크스페이스를 찾는다
                    workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find(WorkspaceType.IDC_OutFocusingWorkspace.ToString(), false) as WorkspaceItem;
                    // 흐림효과 워크스페이스가 있는 경우
                    if (workspaceItem != null)
                    {
                        // After the before image is restored, an out-of-focus workspace that is
                        // still shown also has its after image reset.
                        if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                        {
                            HanPhotoApp.Instance.PhotoEngineSite.ResetAfterImage();
                        }
                    }
                }
            }
            else
            {
                // Both the out-of-focus check and the straighten check can match in the same pass,
                // and ResetAfterImage then runs once for each.
                string[] names = Enum.GetNames(typeof(WorkspaceType));
                foreach (string name in names)
                {
                    workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find(name, false) as WorkspaceItem;
                    if (workspaceItem != null)
                    {
                        // 워크 스페이스가 보이는 상태인 경우
                        if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                        {
                            // 흐림효과 워크스페이스나 방향보정 워크스페이스가 visible 상태인 경우에는
                            // 이미지보기 및 원본  리셋한다.
                            if (workspaceItem.Id.Equals(WorkspaceType.IDC_OutFocusingWorkspace.ToString()) || workspaceItem.Id.Equals(WorkspaceType.IDC_StraightenWorkspace.ToString()))
                            {
                                HanPhotoApp.Instance.PhotoEngineSite.ResetAfterImage();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Visits every workspace name once. The requested workspace is shown if it is hidden, and
        /// every other workspace that is shown gets hidden. For example, opening Transparency while
        /// Straighten is shown makes Transparency visible on the second pass. On the fourth pass it
        /// restores the engine's earlier view mode and hides Straighten. A requested workspace that
        /// Find cannot locate is left as it is, and the method returns true in every case.
        /// </summary>
        protected bool ShowWorkspace(WorkspaceType workspaceType)
        {
            string[] names = Enum.GetNames(typeof(WorkspaceType));
            foreach (string name in names)
            {
                if (name.Equals(workspaceType.ToString()))
                {
                    workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find(workspaceType.ToString(), false) as WorkspaceItem;
                    if (workspaceItem != null)
                    {
                        // 워크스페이스가 보이지 않는 상태면
                        if (workspaceItem.VisibilityStatus != AttrType.Visibility.Show)
                        {
                            // 워크스페이스가 화면에 보이는 상태로 바꾸어 준다.
                            workspaceItem.VisibilityStatus = AttrType.Visibility.Show;
                        }
                    }
                    // continue keeps the requested workspace out of the hide branch below.
                    continue;
                }
                workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find(name, false) as WorkspaceItem;
                if (workspaceItem != null)
                {
                    // 워크 스페이스가 보이는 상태인 경우
                    if (workspaceItem.VisibilityStatus == AttrType.Visibility.Show)
                    {
                        // 방향보정 워크스페이스가 visible 상태인 경우에는
                        if (workspaceItem.Id.Equals(WorkspaceType.IDC_StraightenWorkspace.ToString()))
                        {
                            // The mode that GetBeforeViewMode reports is applied before the
                            // straighten workspace is hidden.
                            int viewMode = HanPhotoApp.Instance.PhotoEngineSite.GetBeforeViewMode();
                            HanPhotoApp.Instance.PhotoEngineSite.SetViewMode(viewMode);
                        }

                        // 워크스페이스가 화면에서 숨겨지는 상태로 바꾸어 준다.
                        workspaceItem.VisibilityStatus = AttrType.Visibility.Hide;
                    }
                }
            }
            return true;
        }

        #endregion

        #region IDisposable 멤버

        public void Dispose()
        {
            // Clears the shared static field, which affects every instance, not only this one.
            workspaceItem = null;
        }

        #endregion
    }
}
