/*
 * Moves the displayed page through the loaded image set and reorders it. The navigation actors
 * work on the shared OcrManager state: they change currentImageIndex first, then draw the file at
 * that index from imagePaths. Only if drawing succeeds do they set the frame caption from the
 * matching imagePathsForTitle entry and select the same thumbnail. A false result means the move
 * was refused and the index is unchanged. The reorder actor hands the work to a dialog.
 */
using System.IO;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using Hocr.View;
using Hocr.Dlg;

namespace Hocr.Actor;

// Prev
internal class PrevImageActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		// At the first page the index is left alone and false is returned.
		if (0 < OcrManager.Instance.currentImageIndex)
		{
			OcrManager.Instance.currentImageIndex--;
		}
		else
		{
			return false;
		}

		// The index has already moved, so if drawing fails it keeps its new value, the caption and
		// thumbnail stay as before, and true is still returned.
		if (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]))
		{
			HocrApp.Instance.SetFrameCaption(
				Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]),
				Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
			HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = OcrManager.Instance.currentImageIndex;
			HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
		}

		return true;
	}
}

// Next
internal class NextImageActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		// With 5 images the last index is 4, so a move from index 4 is refused; with no images the
		// bound is -1 and every index is refused.
		if (OcrManager.Instance.currentImageIndex < OcrManager.Instance.imagePaths.Length - 1)
		{
			OcrManager.Instance.currentImageIndex++;
		}
		else
		{
			return false;
		}

		if (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]))
		{
			HocrApp.Instance.SetFrameCaption(
				Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]),
				Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
			HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = OcrManager.Instance.currentImageIndex;
			HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
		}

		return true;
	}
}

// First
internal class FirstImageActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		// Refused when there are no images or the first page is already shown; in both cases the
		// index is untouched.
		if (OcrManager.Instance.imagePaths.Length != 0 && 0 < OcrManager.Instance.currentImageIndex)
		{
			OcrManager.Instance.currentImageIndex = 0;

			if (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]))
			{
				HocrApp.Instance.SetFrameCaption(
					Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]),
					Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
				HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = OcrManager.Instance.currentImageIndex;
				HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
			}
		}
		else
		{
			return false;
		}

		return true;
	}
}

// End
internal class EndImageActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		// Same guard at the other end: with 5 images, index 4 is refused and any lower index jumps
		// to 4.
		if (OcrManager.Instance.imagePaths.Length != 0 && OcrManager.Instance.currentImageIndex < OcrManager.Instance.imagePaths.Length - 1)
		{
			OcrManager.Instance.currentImageIndex = OcrManager.Instance.imagePaths.Length - 1;

			if (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]))
			{
				HocrApp.Instance.SetFrameCaption(
					Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]),
					Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
				HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = OcrManager.Instance.currentImageIndex;
				HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
			}
		}
		else
		{
			return false;
		}

		return true;
	}
}

// 파일 순서 변경
internal class ChangeOrderActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		// The view is emptied before the dialog opens. On OK the dialog redraws the first page of
		// the new order itself; on cancel the branch below redraws the current page.
		HocrViewManager.Instance.MainView.ImageView.Clear();

		ChangeOrderDlg dlg = new ChangeOrderDlg(HocrApp.ControlEngine);

		bool? bRet = dlg.ShowDialog();
		// Only an explicit false redraws, using the current scale and that page's rotation; a null
		// result leaves the view empty.
		if (bRet == false)
		{
			HocrViewManager.Instance.MainView.ImageView.DrawImage(
				OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex],
				HocrViewManager.Instance.ScaleX, HocrViewManager.Instance.ScaleY,
				HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex]);
		}

		dlg.Dispose();

		return true;
	}
}

// 페이지 인덱스.
internal class CurrentImageIndexActor : HocrActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		if (args == null || args.Sender == null)
			return false;

		Edit edit = args.Sender as Edit;

		if (edit == null)
			return false;

		if (string.IsNullOrEmpty(edit.Text))
			return false;

		// The text is taken as a 1-based page number; text that is not a number is refused.
		bool bParsed = int.TryParse(edit.Text, out int nIndex);
		// Example with 5 images: "3" selects index 2, while "0", "6" or "abc" show a toast and
		// return false.
		if (!bParsed || nIndex <= 0 || OcrManager.Instance.imagePaths.Length < nIndex)
		{
			HocrApp.Framework.Toast(HocrApp.StringManager.GetString("IDS_NotMovePictureMsg", false));
			return false;
		}

		OcrManager.Instance.currentImageIndex = nIndex - 1;

		if (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]))
		{
			HocrApp.Instance.SetFrameCaption(
				Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]),
				Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
			// Unlike the arrow actors, the thumbnail is selected here but not focused.
			HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = OcrManager.Instance.currentImageIndex;
		}

		return true;
	}
}
