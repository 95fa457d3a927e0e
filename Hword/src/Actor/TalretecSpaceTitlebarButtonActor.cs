/*
 * Handles the title-bar space buttons. If no session is found for the drive URL, it starts a login
 * and returns the login's result. If a session exists and a config manager is present, it opens a
 * popup menu below the button: the launcher button gets the launcher menu and any other button the
 * general menu. With a session but no config manager, nothing opens and the method returns true.
 */
using System.Windows;

using Talretec.Office.Util;

using BrineVo;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HwordAppModule;
using BriraTor;

namespace Hword.Actor
{
	// 타이틀바 -> 스페이스 버튼 클릭 시 스페이스 서비스 목록을 볼 수 있도록 함
    internal class TalretecSpaceTitlebarButtonActor : HwordActor
    {
        public override bool Run(RunEventArgs args)
        {
            var btn = args.Sender as Button;
            if (btn == null)
                return false;

            NetfficeUtilProxy util = new NetfficeUtilProxy();
            if (!util.FindSessionByNetfficeDriveUrl())
            {
                return NetfficeUtil.Login(HwordApp.ControlEngine, true);
            }
            else if (util.FindSessionByNetfficeDriveUrl() && TalretecSpaceConfigUtil.HasTalretecSpaceConfigManager(HwordApp.ControlEngine))
            {
                ContextMenu cm = null;

                if (btn.Id == "IDC_TalretecSpaceLauncherTitlebarButton")
                {
                    cm = HwordApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceLauncherTitleBarButtonMenu");
                }
                else
                {
                    cm = HwordApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceTitleBarButtonMenu");
                }

                if (cm != null)
                {
                    cm.PlacementTarget = btn.GetNativeImpl();
                    cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                    // Close handling goes to the application's shared handler, and StaysOpen keeps
                    // the menu up on outside clicks.
                    cm.Closed += HwordApp.Instance.DramezaSpaceTitleBarButtonMenuContextMenu_Closed;
                    cm.StaysOpen = true;
                    cm.IsOpen = true;
                }
            }

            return true;
        }   
    }
}
