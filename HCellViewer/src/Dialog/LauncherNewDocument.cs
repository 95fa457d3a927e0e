/*
 * Builds the launcher's new-document list and opens the entry the user picks. Row 0 is an empty
 * document, rows 1 to downloadCount are downloaded templates newest first, and the remaining rows
 * are the default launcher templates. OpenDocumentWithLauncher and Image_RequestSource both map a
 * row back to a proxy index by this layout. RefreshListItem builds the rows on panel init, and
 * again on load when NeedUpdate is set. Thumbnails start as empty images and are loaded later on
 * the dispatcher when a control requests them.
 */
using System;
using Hcl.Define;
using Hcl.Updater;
using HclAppModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Util;

namespace Hcl.Dialog
{
	public class LauncherNewDocument : CommonNewDocument
	{
		private HclDocTempleteManagerProxy proxy = null;
		private int downloadCount = 0;
		private int defaultCount = 0;
		/// <summary>
		/// Caps how many downloaded templates get rows; only download indices below this cap are
		/// listed.
		/// </summary>
		private const int maxDownloadTempleteCount = 50;

		private const int templeteImageWidth = 136;
		private const int templeteImageHeight = 186;

		private bool disposed = false;

		public LauncherNewDocument(Engine engine) : base(engine, "hcell_lc_newdocument.xml")
		{
		}

		/// <summary>
		/// Event handlers are detached and the proxy is released only when disposing is true; the
		/// disposed flag makes repeated calls return at once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if(disposing)
			{
				UnregisterEvent();

				if (proxy != null)
				{
					proxy.Dispose();
					proxy = null;
				}
			}

			base.Dispose(disposing);

			disposed = true;
		}


		private void UnregisterEvent()
		{
			if (docList != null)
			{
				docList.ItemClick -= new EventHandler(docList_ItemClick);
				docList.KeyDown -= new System.Windows.Input.KeyEventHandler(docList_KeyDown);
			}
		}
		protected override void OninitPanel()
		{
			base.OninitPanel();

			proxy = new HclDocTempleteManagerProxy();
			if(proxy == null)
				return;

			if (docList != null)
			{
				docList.Commanding += new EventHandler(docList_Commanding);
				docList.ChangeSelectAsFocus = true;
				docList.ItemClick += new EventHandler(docList_ItemClick);
				docList.KeyDown += new System.Windows.Input.KeyEventHandler(docList_KeyDown);
			}

			InitDoc();
			RefreshListItem();
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();

			// The content download dialog sets NeedUpdate when a form download finishes; the list
			// is rebuilt once and the flag is cleared.
			if (NeedUpdate)
			{
				RefreshListItem();
				NeedUpdate = false;
			}
		}

		protected override void OnOk_Open(string filePath)
		{
			base.OnOk_Open(filePath);
			HclFileManager.Instance.OpenDocument(HclApp.Instance.Current, filePath, 1, 131072, null); //1 - HOF_AUTOSAVE, 131072 - HOF_FROMLAUNCHER;
		}

		private void OpenDocumentWithLauncher()
		{
			if(docList.SelectedIndex < 0)
				return;

			//빈 문서
			if (docList.SelectedIndex == 0)
			{
				// For the empty document the launcher is closed, and a new document is created
				// only if the app is not still loading.
				HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();

				if (!HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsAppLoading)
				{
					HclFileManager.Instance.NewDocument(HclDef.FrameMode.Launcher, false);
				}

				return;
			}

			string filePath = null;
			//다운로드 템플릿
			if (docList.SelectedIndex <= downloadCount)
			{
				filePath = proxy.GetDownloadTempleteItemPath(downloadCount - docList.SelectedIndex);
			}
			//런처 템플릿
			else
			{
				filePath = System.IO.Path.GetFullPath(proxy.GetLauncherTempleteItemPath(docList.SelectedIndex - downloadCount - 1));
			}

			if (string.IsNullOrEmpty(filePath))
				return;

			HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();

			HclFileManager.Instance.OpenDocument(null, filePath, 0, 1, null);
		}

		private void docList_Commanding(object sender, EventArgs e)
		{
			string eventName = EventUtil.GetEventName(e);
			if(eventName != "MouseDoubleClick")
				return;

			OpenDocumentWithLauncher();
		}

		/// <summary>
		/// A single mouse click opens the item, as does Enter in docList_KeyDown, while
		/// docList_Commanding reacts to double clicks.
		/// </summary>
		private void docList_ItemClick(object sender, EventArgs e)
		{
			string eventName = EventUtil.GetEventName(e);
			if (eventName != "MouseClick")
				return;

			OpenDocumentWithLauncher();
		}

		private void docList_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Return)
			{
				OpenDocumentWithLauncher();
			}
		}

		private void RefreshListItem()
		{
			//클리어. 직접 붙인 데이터를 해제해준다.
			docList.ItemsSource.Dispose();
			docList.ItemsSource = null;
			docList.Clear();

			// Rows are appended in the order the index mapping relies on: the empty document, then
			// downloads, then defaults.
			DataSource ds = new DataSource(HclApp.ControlEngine);
			//빈 문서
			ToolTipData etd = new ToolTipData(null, null, null, null);
			string emptyDoc = Engine.StringManager.GetString("IDS_LauncherNewDocument");
			etd.Caption = emptyDoc;
			etd.ToolTip = emptyDoc;
			etd.Image = HclApp.ImageManager.GetImage("launcher_cell_new.png");
			ds.Add(etd);

			//다운로드 템플릿
			if (proxy.LoadDownloadTemplete())
			{
				downloadCount = proxy.GetDownloadTempleteCount();
				// With 60 downloads, downloadCount becomes 50 and the loop lists indices 49 down
				// to 0.
				if (downloadCount > maxDownloadTempleteCount)
					downloadCount = maxDownloadTempleteCount;

				//최신순
				for (int i = downloadCount - 1; i >= 0; i--)
				{
					ToolTipData tpd = new ToolTipData(null, null, null, null);
					string name = proxy.GetDownloadTempleteItemName(i);
					if (!string.IsNullOrEmpty(name))
					{
						tpd.Caption = name;
					}

					string tooltipString = proxy.GetDownloadTempleteItemDescription(i);
					if (!string.IsNullOrEmpty(tooltipString))
					{
						tpd.ToolTip = tooltipString;
					}

					tpd.LabelImage = HclApp.ImageManager.GetImage("launcher_list_download_mark.png");
					// Each image starts empty, with its owner-draw info in Tag;
					// Image_RequestSource fills it in when the image is requested.
					tpd.Image = Talretec.Controls.Image.CreateNullImage(HclApp.ControlEngine, templeteImageHeight, templeteImageHeight);
					tpd.Image.Tag = new HclOwnerDrawUpdater.HclOwnerDrawingInfo(0, tpd, 0, null);
					tpd.Image.RequestSource += new System.Windows.RoutedEventHandler(Image_RequestSource);
					ds.Add(tpd);
				}
			}

			//디폴트 템플릿
			proxy.LoadLauncherTemplete();

			defaultCount = proxy.GetLauncherTempleteItemCount();
			if (defaultCount < 0)
				return;

			for (int i = 0; i < defaultCount; i++)
			{
				ToolTipData tpd = new ToolTipData(null, null, null, null);
				string name = proxy.GetLauncherTempleteItemName(i);
				if (!string.IsNullOrEmpty(name))
				{
					tpd.Caption = name;
				}

				string tooltipString = proxy.GetLauncherTempleteItemDescription(i);
				if(!string.IsNullOrEmpty(tooltipString))
				{
					tpd.ToolTip = tooltipString;
				}

				tpd.Image = Talretec.Controls.Image.CreateNullImage(HclApp.ControlEngine, templeteImageHeight, templeteImageHeight);

				tpd.Image.Tag = new HclOwnerDrawUpdater.HclOwnerDrawingInfo(0, tpd, 0, null);
				tpd.Image.RequestSource += new System.Windows.RoutedEventHandler(Image_RequestSource);

				ds.Add(tpd);

			}

			docList.ItemsSource = ds;
		}


	/// <summary>
	/// Loads a template thumbnail on the UI dispatcher at Background priority. An image that
	/// already has a pending DispatcherOperation is skipped, so repeated requests queue only one
	/// load. Both Aborted and Completed reset the operation, so a later request can run again.
	/// </summary>
	private void Image_RequestSource(object sender, System.Windows.RoutedEventArgs e)
	{
		Talretec.Controls.Image image = sender as Talretec.Controls.Image;
		if (image == null || image.Tag == null)
			return;

		HclOwnerDrawUpdater.HclOwnerDrawingInfo info = (HclOwnerDrawUpdater.HclOwnerDrawingInfo)image.Tag;
		if (info == null || info.Data == null || info.Data.Image == null)
			return;

		//BackgroundWorker로 호출시 화면흔들림 현상 발생으로 Dispatcher로 변경.
		if (info.Data.Image.DispatcherOperation != null)
			return;

		info.Data.Image.DispatcherOperation = System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
		{
			if (info == null || info.Data == null)
				return;

			// An image is replaced only when it is not yet valid and the thumbnail file exists;
			// DataSourceIndex is mapped the same way as the row index in OpenDocumentWithLauncher.
			if (info.Data.Image != null && info.Data.Image.IsValid == false)
			{
				string filePath = null;
				//다운로드 템플릿
				if (info.Data.DataSourceIndex <= downloadCount)
				{
					filePath = proxy.GetDownloadTempleteItemLauncherImagePath((int)downloadCount - info.Data.DataSourceIndex, templeteImageWidth, templeteImageHeight);
				}
				//런처 템플릿
				else
				{
					filePath = proxy.GetLauncherTempleteItemImagePath((int)info.Data.DataSourceIndex - (int)downloadCount - 1, templeteImageWidth, templeteImageHeight);
				}

				if (!System.IO.File.Exists(filePath))
					return;

				info.Data.Image = HclApp.ImageManager.GetFullPathImage(filePath);
			}
		}), System.Windows.Threading.DispatcherPriority.Background);

		info.Data.Image.DispatcherOperation.Aborted += new EventHandler((obj, args) => { Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image); });
		info.Data.Image.DispatcherOperation.Completed += new EventHandler((obj, args) => { Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image); });
	}

		private void InitDoc()
		{
			if(proxy == null)
				return;

			proxy.GetDocTempleteGroupCount();
		}
	}
}
