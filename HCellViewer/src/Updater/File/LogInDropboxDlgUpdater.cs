/*
 * Sets a button's caption to the Dropbox log-out string when a Dropbox session is found, and to
 * the log-in string otherwise. Only the log-in caption gets an ellipsis.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class LogInDropboxDlgUpdater : HclFileUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            Button button = widget as Button;
            BrineVo.TalretecCloudServiceUtilProxy cloudservice = new BrineVo.TalretecCloudServiceUtilProxy(BrineVo.CloudServiceType.Dropbox);

            if (cloudservice.FindSession())
            {
                button.Caption = HclApp.ControlEngine.StringManager.GetString("IDS_LogOutDropbox");
                button.IsElipsis = false;
            }
            else
            {
                button.Caption = HclApp.ControlEngine.StringManager.GetString("IDS_LogInDropbox");
                button.IsElipsis = true;
            }

            // A new proxy is made on every update and disposed here, once the caption has been
            // chosen.
            cloudservice.Dispose();
        }
    }
}
