/*
 * Command handlers for the application frame, all deriving from FrameActor. FrameActor.Run only
 * asks FrameSite.CheckDRMExecute whether the command may run in the current frame. Every override
 * calls it first and returns false when it refuses, then performs one frame action such as
 * toggling full screen or the touch skin, opening the help menu, handling workspaces and floating
 * popups, arranging windows or clearing the recent list. Most actions go through
 * args.Engine.FrameSite.CurrentFrame or a manager on the engine, and actors bound to buttons or
 * menu items read the clicked control from args.Sender.
 */
namespace Talretec.Frame.Actor
{
    using Controls;
    using System.Windows;

    // 프레임에서 사용하는 Actor의 기본클래스.
    // 현재는 DRM 기능만 구현되어 있다.
    internal class FrameActor : IActor, System.IDisposable
    {
        bool disposed;

        /// <summary>
        /// The answer depends on the command in args and on the frame shown at that moment. A
        /// subclass without an override, such as ToolBarListActor, runs only this check.
        /// </summary>
        public virtual bool Run(RunEventArgs args)
        {
            return args.Engine.FrameSite.CheckDRMExecute(args.Command, args.Engine.FrameSite.CurrentFrame);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The base class holds nothing to release. OpenTitleBarHelpActor adds its own cleanup
        /// before calling this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) {
                return;
            }

            disposed = true;
        }
    }

    #region 스킨 쪽

    /// <summary>
    /// 사용자 스킨 대화상자 
    /// </summary>
    internal class UserSkinDlgActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // The dialog is modal, so Run returns only after the user closes it, and it reports
            // true whatever the dialog result.
            Talretec.Frame.Dlg.UserFrameDlg dlg = new Talretec.Frame.Dlg.UserFrameDlg(args.Engine);

            // 모달 대화 상자를 사용해서 보여준다.
            dlg.ShowDialog();

            return true;
        }
    }
    #endregion


    #region Title Bar

    /// <summary>
    /// Title Bar의 전체 화면 버튼 on/off - A490 - DocsShowAsFullScreen 1461
    /// : 전체 화면 단축키 구현 - Shift+F11
    /// </summary>
    internal sealed class FullScreenKeyActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // Toggles in both directions, so the same shortcut enters and leaves full screen, and
            // it reports true after either change.
            if (args.Engine.FrameSite.CurrentFrame.IsFullScreen == false) {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = true;

                return true;
            } else if (args.Engine.FrameSite.CurrentFrame.IsFullScreen == true) {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = false;

                return true;
            }
            return false;
        }
    }

    internal sealed class CancelFullScreenActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // This actor only leaves full screen. It returns false when the frame is not in full
            // screen, so the caller can tell that nothing changed.
            if (args.Engine.FrameSite.CurrentFrame.IsFullScreen == true) {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = false;
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Title Bar의 크게보기에 해당하는 버튼 on/off - A491
    /// DOCS_AppearanceCompactToolbars - 2291
    /// </summary>
    internal sealed class TitleBarViewLargeActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // args.Sender is expected to be the title-bar button, since btn is used without a null
            // check. The button's checked state, not the skin manager, decides which skin to
            // switch to.
            Talretec.Controls.Widgets.Button btn = args.Sender as Talretec.Controls.Widgets.Button;

            // 비터치이면
            if (btn.IsChecked == false) {
                // An unchecked button means the non-touch skin is active, so the touch skin is
                // applied and the button is checked; a checked button switches back.
                args.Engine.SkinManager.ChangeTouchSkin(true);
                btn.IsChecked = true;
            } else if (btn.IsChecked == true) {
                args.Engine.SkinManager.ChangeTouchSkin(false);
                btn.IsChecked = false;
            }

            // The title bar is refreshed whichever branch ran, so it matches the skin now in use.
            args.Engine.FrameSite.CurrentFrame.UpdateTitleBar();
            return true;
        }
    }

    /// <summary>
    /// Title Bar의 전체 화면 버튼 on/off - A490 - DocsShowAsFullScreen 1461
    /// </summary>
    internal sealed class TitleBarFullScreenActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // As in TitleBarViewLargeActor, the button's checked state decides the direction, here
            // for full screen, and the title bar is not refreshed.
            Talretec.Controls.Widgets.Button btn = args.Sender as Talretec.Controls.Widgets.Button;

            // 비터치이면
            if (btn.IsChecked == false) {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = true;
                btn.IsChecked = true;
            } else if (btn.IsChecked == true) {
                args.Engine.FrameSite.CurrentFrame.IsFullScreen = false;
                btn.IsChecked = false;
            }

            return true;
        }
    }

    /// <summary>
    /// Title Bar의 도움말 메뉴 펴기
    /// </summary>
    internal sealed class OpenTitleBarHelpActor : FrameActor
    {
        Talretec.Controls.Widgets.Button helpButton;

        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // 단축키로 테스트 됨
            if (args.Sender != null) {
                return true;
            }

            // 처음 한번만 컨트롤을 찾는다.
            if (helpButton == null && helpButton == null && args.Engine.FrameSite.CurrentFrame != null) {
                helpButton = args.Engine.FrameSite.CurrentFrame.FindFrameMenu("IDC_TitleBarHelp") as Talretec.Controls.Widgets.Button;
            }

            if (helpButton != null) {
                helpButton.Focus();
                // The submenu is toggled, so repeated calls open and close it, and focus then
                // moves to its first entry.
                helpButton.IsSubmenuOpen = !helpButton.IsSubmenuOpen;
                helpButton.FocusFirstSubmenu();
            }

            return true;
        }

        bool disposed = false;
        /// <summary>
        /// Drops the cached button so the actor no longer references the frame's control, then runs
        /// the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed) {
                return;
            }

            if (disposing) {
                // Managed
                helpButton = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }
    }

    #endregion


    #region Tool Area

    /// <summary>
    /// Tool Area의 보기/감추기 기능 구현
    /// </summary>
    internal sealed class ToggleToolAreaActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            #region 유사 테스트
            // Returns false when any link from args down to the current frame is missing.
            if (args == null || args.Engine == null || args.Engine.FrameSite == null || args.Engine.FrameSite.CurrentFrame == null) {
                return false;
            }
            #endregion

            args.Engine.FrameSite.CurrentFrame.ToggleToolArea();
            return true;
        }
    }

    #endregion

    #region Tool Bar

    /// <summary>
    /// Tool Bar 의 리스트에서 아이템 변경
    /// </summary>
    internal sealed class ToolBarListActor : FrameActor
    {
    }

    #endregion

    #region Workspace

    /// <summary>
    /// Workspace List 에서 해당 워크스페이스 클릭
    /// </summary>
    internal sealed class WorkspaceListActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // Sender is expected to be a VisibilityList, since it is dereferenced without a check.
            // Nothing is updated when the list is not inside a WidgetMenuItem, or when that item
            // has no parent.
            Talretec.Controls.Widgets.VisibilityList visibilityList = args.Sender as Talretec.Controls.Widgets.VisibilityList;
            Talretec.Controls.Widgets.WidgetMenuItem parent = visibilityList.Parent as Talretec.Controls.Widgets.WidgetMenuItem;

            if (parent != null) {

                if (parent.Parent != null) {
                    parent.Parent.Update(-1);
                }
            }

            return true;
        }
    }

    /// <summary>
    /// 모든 워크스페이스를 닫는다.
    /// </summary>
    internal sealed class CloseAllWorkspacesActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // Both calls go through the current frame, so CurrentFrame must be set when this
            // command is issued.
            args.Engine.FrameSite.CurrentFrame.WorkspaceManager.CloseAllWorkspaces();
            args.Engine.FrameSite.CurrentFrame.FocusEditingView();
            return true;
        }
    }

    /// <summary>
    /// Workspace의 Move Right, Move Left 
    /// </summary>
    internal sealed class MoveWorkspaceActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // The clicked context-menu item is handed to the workspace manager as is. A sender
            // that is not a MenuItemBase is ignored, but Run still returns true.
            Talretec.Controls.Widgets.MenuItemBase menuBase = args.Sender as Talretec.Controls.Widgets.MenuItemBase;

            if (menuBase != null) {
                args.Engine.FrameSite.CurrentFrame.WorkspaceManager.MoveContextMenuItem(menuBase);
            }

            return true;
        }
    }

    /// <summary>
    /// CW_506
    /// Workspace의 Size Maximize / Minimize 
    /// </summary>
    internal sealed class WorkspaceSizeActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }


            // Follows the same pattern as MoveWorkspaceActor, passing the item to
            // SizeContextMenuItem instead.
            Talretec.Controls.Widgets.MenuItemBase menuBase = args.Sender as Talretec.Controls.Widgets.MenuItemBase;

            if (menuBase != null) {
                args.Engine.FrameSite.CurrentFrame.WorkspaceManager.SizeContextMenuItem(menuBase);
            }

            return true;
        }
    }

    /// <summary>
    /// CW_2688 (2015.9.23) 
    /// 문서탭에서 문서 컨텍스트 메뉴에서 닫기 했을 때, 체크 정보를 올바르게 반영해라.
    /// </summary>
    internal sealed class CloseWorkspaceActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // The editing view is refocused only when an item was actually passed on for closing.
            Talretec.Controls.Widgets.MenuItemBase menuBase = args.Sender as Talretec.Controls.Widgets.MenuItemBase;

            if (menuBase != null) {
                args.Engine.FrameSite.CurrentFrame.WorkspaceManager.CloseContextMenuItem(menuBase);

                args.Engine.FrameSite.CurrentFrame.FocusEditingView();

            }
            return true;
        }
    }

    #endregion

    #region Window

    /// <summary>
    /// Window Horiz
    /// </summary>
    internal sealed class ArrangeWindowsHorizActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // The horizontal and vertical actors differ only in the argument to WindowAlignTile: 1
            // here and 0 in ArrangeWindowsVertActor.
            args.Engine.FrameSite.WindowAlignTile(1);
            return true;
        }
    }


    /// <summary>
    /// Window Vert
    /// </summary>
    internal sealed class ArrangeWindowsVertActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            args.Engine.FrameSite.WindowAlignTile(0);
            return true;
        }
    }

    /// <summary>
    /// Window Cascade
    /// </summary>
    internal sealed class ArrangeWindowsCascadeActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            args.Engine.FrameSite.WindowAlignCascade();
            return true;
        }
    }


    /// <summary>
    /// Window Minimize All
    /// </summary>
    internal sealed class ArrangeWindowsIconActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            args.Engine.FrameSite.WindowMinimizeAll();
            return true;
        }
    }

    #endregion

    /// <summary>
    /// Recent 목록 모두 지우기.
    /// </summary>
    internal sealed class EmptyRecentListActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // When UseOtherAppRecentFileList is true a null name is passed; otherwise the name is
            // this application's name from PathManager.
            string programName = (args.Engine.FrameSite.UseOtherAppRecentFileList == true) ? null : args.Engine.PathManager.AppName;
            args.Engine.RecentManager.ClearRecentFileList(programName);

            // 최근 메뉴의 즐겨찾기
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(args.Engine.PathManager.AppDataRecentDir);
            if (dir.Exists == true) {
                System.IO.FileInfo[] fileInfos = dir.GetFiles();
                foreach (System.IO.FileInfo file in fileInfos) {
                    if (file.Exists) {
                        file.Delete();
                    }
                }

                // Returns true only when the folder exists. If the folder is missing, the list has
                // still been cleared above, but Run reports false.
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// QuickSearch 에디트박스로 포커스 이동
    /// </summary>
    internal sealed class MoveFocusQuickSearchActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            args.Engine.FrameSite.CurrentFrame.MoveFocusQuickSearchEdit();

            return true;
        }
    }

    /// <summary>
    /// UIA 조작 테스트 코드 - ESC 키 자동 눌림
    /// </summary>
    internal sealed class OccurEscapeKeyEventActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // Synthesizes an Escape key press through KeyUtil instead of acting on the frame
            // directly.
            Talretec.Util.KeyUtil.SendKeyEvent(System.Windows.Input.Key.Escape);

            return true;
        }
    }

    /// <summary>
    /// 런쳐 보이기
    /// </summary>
    internal sealed class ShowLauncherActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // When the frame has no launcher, nothing is shown and false is returned. The other
            // checks cover the chain down to the frame.
            if (args == null || args.Engine == null || args.Engine.FrameSite == null || args.Engine.FrameSite.CurrentFrame == null || args.Engine.FrameSite.CurrentFrame.Launcher == null) {
                return false;
            }

            args.Engine.FrameSite.CurrentFrame.Launcher.Show();

            return true;
        }
    }


    /// <summary>
    /// Floating Button 의 Move Right, Move Left 
    /// </summary>
    internal sealed class MoveFloatingPopupActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            // Follows the same pattern as the workspace actors, but through the engine's
            // FloatingPopupManager instead of the frame's WorkspaceManager.
            Talretec.Controls.Widgets.MenuItemBase menuBase = args.Sender as Talretec.Controls.Widgets.MenuItemBase;

            if (menuBase != null) {
                args.Engine.FloatingPopupManager.MoveContextMenuItem(menuBase);
            }

            return true;
        }
    }

    /// <summary>
    /// Floating Button의 닫기 버튼 
    /// </summary>
    internal sealed class CloseFloatingPopupActor : FrameActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (base.Run(args) == false) {
                return false;
            }

            Talretec.Controls.Widgets.MenuItemBase menuBase = args.Sender as Talretec.Controls.Widgets.MenuItemBase;

            if (menuBase != null) {
                // After the popup is closed, focus goes back to the editing view, as in
                // CloseWorkspaceActor.
                args.Engine.FloatingPopupManager.CloseContextMenuItem(menuBase);
                args.Engine.FrameSite.CurrentFrame.FocusEditingView();
            }

            return true;
        }
    }
}
