/*
 * Handles a title bar button click by starting a login or by opening a context menu under the
 * button. If no session is found for the drive URL, the login's result is returned and no menu
 * opens. If there is a session and a config manager, the menu chosen by the button's id opens
 * below the button.
 */
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Talretec.Controls.Views;
using System.Windows.Controls.Primitives;

namespace Hcl.Actor
{
    class TalretecSpaceTitlebarButtonActor : HclActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Button widget = args.Sender as Button;
            if (widget == null)
                return false;

            var netfficeUtil = new NetfficeUtilProxy();
            if (! netfficeUtil.FindSessionByNetfficeDriveUrl())
            {
                return Hcl.Actor.Tool.NetfficeUtil.LoginNetffice();
            }

            if (netfficeUtil.FindSessionByNetfficeDriveUrl() && TalretecSpaceConfigUtil.HasTalretecSpaceConfigManager(HclDlgApp.ControlEngine))
            {
                ContextMenu menu = null;
                // Only the launcher button gets the launcher menu, and every other id gets the
                // plain title bar menu.
                if(widget.Id == "IDC_TalretecSpaceLauncherTitlebarButton")
                    menu = HclApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceLauncherTitleBarButtonMenu", true);
                else
                    menu = HclApp.ControlEngine.ContextMenuManager.Load("IDC_DramezaSpaceTitleBarButtonMenu", true);
                if (menu != null)
                {
                    menu.PlacementTarget = (System.Windows.UIElement)widget.GetNativeImpl();
                    menu.Placement = PlacementMode.Bottom;
                    menu.StaysOpen = true;
                    menu.IsOpen = true;
                }
            }

            // Returns true even when no menu was loaded or no config manager exists.
            return true;
        }

    }
}
