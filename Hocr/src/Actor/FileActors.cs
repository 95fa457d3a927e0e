/*
 * Lets the user pick image files and opens or adds them, or closes the main window. The open
 * action shows a modal multi-select file dialog and copies the chosen paths out. It then replaces
 * the image set when the sender is a button, or appends to it when there is no sender. Any other
 * sender gives false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hocr.Actor;

// open
internal class OpenDlgActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		AlbeNia.IStringSiteCli stringInterface = HocrApp.ControlEngine.Framework as AlbeNia.IStringSiteCli;
		if (stringInterface == null)
			return false;

		AlbeNia.ExplorerStyleFileDlg dlg = new(AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, stringInterface);

		dlg.SetAllowMultiSelect(true);
		dlg.SetTitle(HocrApp.StringManager.GetString("IDS_OpenDlg", false));
		dlg.SetFilter(HocrApp.StringManager.GetString("IDS_OcrImageFilter", false));

		// Dropping files onto the frame is turned off only while the modal dialog is up.
		HocrApp.Instance.FrameWindow.AllowDrop = false;
		dlg.ShowDialog(HocrApp.Instance.FrameWindow.GetWindowHandle(true));
		HocrApp.Instance.FrameWindow.AllowDrop = true;

		int nCount = dlg.GetPathCount();
		string[] filePaths = new string[nCount];
		for (int i = 0; i < nCount; i++)
		{
			filePaths[i] = dlg.GetPathName(i);
		}

		// The paths are copied out first because they are read from the dialog, which is disposed
		// here.
		dlg.Dispose();

		bool bRet = false;
		if (args.Sender != null && args.Sender is Button)
		{
			bRet = HocrManager.Instance.OpenImage(filePaths);
		}
		else if (args.Sender == null)
		{
			bRet = HocrManager.Instance.AddImage(filePaths);

			// 인식 이미지가 중복되어도 하나가 추가 됨.
			if (!bRet)
			{
				// After a failed add, a cross thumbnail is appended again. Once more than one item
				// exists, the previous selection is restored and focused.
				View.HocrViewManager.Instance.MainView.ThumbnailCtrl.AddCrossThumbnail();
				if (1 < View.HocrViewManager.Instance.MainView.ThumbnailCtrl.ItemsCount)
				{
					View.HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = View.HocrViewManager.Instance.MainView.ThumbnailCtrl.LastSelectedIndex;
					View.HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
				}
			}
		}

		if (!bRet)
			return false;

		return true;
	}
}

// EXIT
internal class ExitActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		HocrApp.Instance.FrameWindow.Close();

		return true;
	}
}
