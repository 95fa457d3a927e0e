/*
 * Static Netffice helpers. Login also opens a translator session when IsPayment holds. Logout
 * closes the space config, Netffice and translator sessions in that order after the proxy checks
 * pass. CheckEnableWeb tests whether the Netffice server URL can be reached.
 */
using System.Text;
using Talretec.Controls;
using HclAppModule;

using BrineVo;

namespace Hcl.Actor.Tool
{
    class NetfficeUtil
    {
        public static bool LoginNetffice()
        {
            // A failed login returns false without touching the translator session.
            if (Talretec.Office.Util.NetfficeUtil.Login(HclApp.ControlEngine, true))
            {
                if (HCell.Actor.TranslateUtil.IsPayment())
                    HCell.Actor.TranslateUtil.LoginTranslatorSession();

                return true;
            }
            return false;
        }

        public static void LogoutNetffice()
        {
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            // If the proxy is unusable or its protocol module fails to start, nothing is logged
            // out.
            if (!netfficeUtil.IsUsable())
                return;

            if (!netfficeUtil.InitProtocolModule())
                return;

            Talretec.Office.Util.TalretecSpaceConfigUtil.Logout(HclApp.ControlEngine);
            Talretec.Office.Util.NetfficeUtil.Logout(HclApp.ControlEngine);
            if (HCell.Actor.TranslateUtil.IsPayment())
                HCell.Actor.TranslateUtil.LogoutTranslatorSession();
        }

        /// <summary>
        /// Returns true only when the web is reachable. A lost connection shows a warning here;
        /// OfflineMode returns false without one.
        /// </summary>
        public static bool CheckEnableWeb()
        {
            EnableWebState state = HelpUtil.CheckEnableWeb(HclApp.ControlEngine, HclApp.ControlEngine.PathManager.NetfficeServerUrl, "IDS_InternetCheck", "IDS_AppName", true);
            // The address checked is the Netffice server URL from the path manager.
            if (EnableWebState.Fail == state)
            {
                string msg = HclApp.ControlEngine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);
                HclApp.ControlEngine.Framework.WarningMessage(msg, HclApp.ControlEngine.StringManager.AppName);
                return false;
            }

            if (EnableWebState.OfflineMode == state)
                return false;

            return true;
        }
    }
}
