using Talretec.Controls;
using Talretec.Controls.Views;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The questions and answers web page in a dialog, on the help address of the framework.
    /// </summary>
    public class WebQnADlg : WebViewDlg
    {
        public WebQnADlg(Engine engine)
            : base(engine, engine.PathManager.HelpMainUrl, "common_web_dlg.xml")
        {
            string caption = engine.StringManager.GetString("IDS_WebQnA", ContainerType.Dialog, false);
            if (string.IsNullOrEmpty(caption) == false)
            {
                Caption = caption;
            }
            IsResizable = true;
        }

        /// <summary>
        /// The page opens only when it has an address and the internet answers.
        /// </summary>
        protected override bool OnCheck()
        {
            if (string.IsNullOrEmpty(Url))
            {
                return false;
            }

            EnableWebState state = HelpUtil.CheckEnableWeb(Engine, Url, "IDS_InternetCheck", "IDS_AppName", true);
            if (state != EnableWebState.Success)
            {
                if (state == EnableWebState.Fail)
                {
                    Engine.Framework.WarningMessage(Engine.StringManager.GetString("IDS_NETWORK_ERROR_OFFLINE", false), Engine.StringManager.AppName);
                }
                return false;
            }
            return base.OnCheck();
        }
    }
}
