using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;

namespace Hcl.Dialog
{
	public class HcellContentsDownloadPanel : ContentsDownloadPanel
	{
		public HcellContentsDownloadPanel(Engine engine)
			: base(engine)
		{
		}

		protected override void OninitPanel()
		{
			base.OninitPanel();

			// Runs both when the panel is built and on every load, so a reopened panel reloads its
			// category list.
			InitCaterotyUrl();
		}

		protected override void OnLoaded()
		{
			// 로딩이 한번일때는 호출 하지만,
			// 이전에 한번 로딩된 이력이 있을 경우는 다시 로딩한다.
			// 이전에 로딩된 이력이 있을 경우는 다운로드 라이브러리로 리프레시 처리한다.
			InitCaterotyUrl();

			base.OnLoaded();
		}

		public override void OnDownloadComplete(IList<DownloadInfo> items)
		{
			base.OnDownloadComplete(items);
			
			if(items[0].category=="HCELL_FORM")
				CommonNewDocument.NeedUpdate = true;
		}

		public override void OpenTemplate(string savePath)
		{
			if (string.IsNullOrEmpty(savePath))
				return;

			// The launcher closes before the downloaded template opens.
			HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();

			HclFileManager.Instance.OpenDocument(null, savePath, 0, 1, null);

		}
	}
}
