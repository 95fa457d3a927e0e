using System.Diagnostics;
using System.IO;
using Talretec.Controls.Native;

namespace Talretec.Controls
{
    /// <summary>
    /// Opens help (web help when the internet is reachable and allowed, else the local CHM) and
    /// checks the internet before online features.
    /// </summary>
    public static class HelpUtil
    {
        /// <summary>
        /// Checks that the url can be reached. With showProgress a cancelable progress dialog
        /// (messageKey/titleKey strings) runs the check. With online services turned off by
        /// option nothing is checked and OfflineMode is returned.
        /// </summary>
        public static EnableWebState CheckEnableWeb(Engine engine, string url, string messageKey, string titleKey, bool showProgress)
        {
            if (engine.Framework.IsOption("DisableOnlineService"))
                return EnableWebState.OfflineMode;

            if (!showProgress)
                return NativeMethods.InternetCheckConnection(url, 1, 0) ? EnableWebState.Success : EnableWebState.Fail;

            using (InternetCheckProgressEngineSite site = new InternetCheckProgressEngineSite(engine, url, messageKey, titleKey))
            {
                engine.Framework.ProgressDlgUsingKey(-1, messageKey, titleKey, 0, site);
                return site.EnableWebResult;
            }
        }

        /// <summary>
        /// Opens the help of the app's main page.
        /// </summary>
        public static void DoHelp(Engine engine, string appName, string addPath)
        {
            DoDlgHelp(engine, null, appName, addPath);
        }

        /// <summary>
        /// Opens the help page of the key (a dialog's Help attribute), under addPath; a null key
        /// opens the main page.
        /// </summary>
        public static void DoDlgHelp(Engine engine, string helpKey, string appName = null, string addPath = null)
        {
            string page = string.Format("{0}{1}.htm", addPath ?? string.Empty, string.IsNullOrEmpty(helpKey) ? "index" : helpKey);

            if (!engine.Framework.IsOption("DisableWebHelp"))
            {
                string indexUrl = engine.PathManager.GetHelpUrl(appName);
                string url = indexUrl.Substring(0, indexUrl.LastIndexOf('\\') + 1) + page;
                if (CheckEnableWeb(engine, url, "IDS_InternetCheck", "IDS_AppName", true) == EnableWebState.Success)
                {
                    Process.Start(url.Replace('\\', '/'));
                    return;
                }
            }

            string chm = engine.PathManager.GetHelpPathName(appName);
            if (File.Exists(chm))
                Process.Start("hh.exe", string.Format("\"{0}::/{1}\"", chm, page.Replace('\\', '/')));
        }

        /// <summary>
        /// Opens the user feedback page of the vendor.
        /// </summary>
        public static void DoUserFeedback(Engine engine, string versionName)
        {
            Process.Start(string.Format("{0}?version={1}", engine.PathManager.UserFeedbackServerUrl, versionName));
        }
    }
}
