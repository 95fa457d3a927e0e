using BrineVo;
using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Sign-in to the cloud storage services (Dropbox, Google Drive, Yandex Disk...). The
    /// sessions are kept by the native cloud utility (TalretecCloudServiceUtilProxy), which runs
    /// the service's sign-in when a session is created.
    /// </summary>
    public static class CloudServiceUtil
    {
        /// <summary>
        /// Checks the internet (with a progress dialog) before a sign-in. When it is down, the
        /// user is warned and cloudUtil's pending session creation is stopped; in offline mode
        /// false comes back without a warning.
        /// </summary>
        public static bool CheckInternetConnected(Engine engine, TalretecCloudServiceUtilProxy cloudUtil)
        {
            EnableWebState state = HelpUtil.CheckEnableWeb(engine, engine.PathManager.NetfficeServerUrl, "IDS_InternetCheck", "IDS_AppName", true);
            if (state == EnableWebState.Success)
            {
                return true;
            }

            if (cloudUtil != null)
            {
                cloudUtil.AbortCreateSession();
            }

            if (state == EnableWebState.Fail)
            {
                engine.Framework.WarningMessageUsingKey("IDS_InternetCheckFail", "IDS_AppName");
            }

            return false;
        }

        /// <summary>
        /// Signs in to the service (its sign-in runs while the session is created). False, with a
        /// warning, when no session comes up.
        /// </summary>
        public static bool SignInCloudService(Engine engine, CloudServiceType serviceType)
        {
            using (TalretecCloudServiceUtilProxy cloudUtil = new TalretecCloudServiceUtilProxy(serviceType))
            {
                if (!cloudUtil.InitProtocolModule())
                {
                    return false;
                }

                if (cloudUtil.FindSession() || (cloudUtil.CreateSession() && cloudUtil.FindSession()))
                {
                    engine.Framework.Update();
                    return true;
                }

                cloudUtil.AbortCreateSession();
                engine.Framework.WarningMessageUsingKey("IDS_CloudServiceLoginFail", "IDS_AppName");
                return false;
            }
        }
    }
}
