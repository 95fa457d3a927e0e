/*
 * Opens the "IDC_WS_Translate" workspace only after a web availability check passes.
 * CheckEnableWeb first requires a usable NetfficeUtilProxy. It then probes the proxy's drive URL
 * with HelpUtil.CheckEnableWeb. Either failure leaves the workspace untouched, and OnExecute still
 * returns true.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hwp.Actor
{
	class SelectTranslationLanguageActor : HwpActionImplFrameActor
	{
		private bool CheckEnableWeb()
		{
			NetfficeUtilProxy netfficeUtilPoxy = new NetfficeUtilProxy();
			if (!netfficeUtilPoxy.IsUsable())
			{
				return false;
			}
			EnableWebState eWebState = Talretec.Controls.HelpUtil.CheckEnableWeb(HwpApp.ControlEngine,
															netfficeUtilPoxy.GetNetfficeDriveUrl(),
															"IDS_InternetCheck", "IDS_AppName", true);

			// Only Fail shows the network-failure warning. OfflineMode returns false silently, and
			// any other state lets the workspace open.
			if (eWebState == EnableWebState.Fail)
			{
				string szMsgError = HwpApp.ControlEngine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);
				HwpApp.ControlEngine.Framework.WarningMessage(szMsgError, HwpApp.ControlEngine.StringManager.AppName);
				return false;
			}
			else if (eWebState == EnableWebState.OfflineMode)
			{
				return false;
			}

			return true;
		}

		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			if (CheckEnableWeb())
			{
				View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_WS_Translate", false);
				(workspace as WorkspaceItem).VisibilityStatus = AttrType.Visibility.Show;
			}

			return true;
		}
	}
}
