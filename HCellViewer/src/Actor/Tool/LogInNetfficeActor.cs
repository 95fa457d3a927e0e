/*
 * Toggles the Netffice login. With an active drive session it asks before logging out; otherwise
 * it logs in. A visible chatbot workspace is told the outcome.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Actor.Tool
{
    class LogInNetfficeActor : HclActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            if (!netfficeUtil.IsUsable())
                return false;

            if (!netfficeUtil.InitProtocolModule())
                return false;

            // Stays null when the warning returns anything other than 1, so no logout happens and
            // the chatbot is not told.
            bool? loginResult = null;
            if (netfficeUtil.FindSessionByNetfficeDriveUrl())
            {
                string msg = HclApp.ControlEngine.StringManager.GetString("IDS_LogoutMsg", false);
                string appName = HclApp.ControlEngine.StringManager.AppName;
                if (1 == HclApp.ControlEngine.Framework.WarningMessage(msg, appName, 1))
                {
                    NetfficeUtil.LogoutNetffice();
                    loginResult = false;
                }
            }
            else
            {
                loginResult = NetfficeUtil.LoginNetffice();
            }

            WorkspaceItem chatBotItem = HclApp.ControlEngine.FrameSite.CurrentFrame.WorkspaceManager.Find("IDC_ChatBot", true) as WorkspaceItem;
            if (null != chatBotItem && AttrType.Visibility.Show == chatBotItem.VisibilityStatus && loginResult.HasValue)
                HclApp.ControlEngine.Framework.ExecuteCommand("TalretecChatBot_LogInNetffice", loginResult.ToString());

            return true;
        }

        protected override bool OnIsEnabled(RunEventArgs args)
        {
            bool enabled = base.OnIsEnabled(args);
            // A chat command that the base disables is still enabled while the document is in
            // editing mode.
            if (!enabled && CommandType.CHATCOMMAND == args.CommandType)
                enabled = DocProxy.IsEditingMode();

            return enabled;
        }
    }
}
