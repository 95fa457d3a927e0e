using System;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using Hocr.View;

namespace Hocr.Dlg;

/// <summary>
/// Dialog that lets the user reorder the loaded images; the order shown in the list is written back
/// to the image paths only when OK is pressed.
/// </summary>
internal sealed class ChangeOrderDlg : Dialog
{
	private bool disposed;

	// 순서 변경 리스트.
	private List FileList { get; set; } = null;

	// 순서 변경 버튼.
	private Button UpFileButton { get; set; } = null;
	private Button DownFileButton { get; set; } = null;

	public ChangeOrderDlg(Engine engine) :
		base(engine, "hocr_change_order_dlg.xml")
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposed)
			return;

		if (disposing)
		{
			UnregisterEvent();
		}

		base.Dispose(disposing);
		disposed = true;
	}

	private void UnregisterEvent()
	{
	}

	protected override void OnInitDialog()
	{
		base.OnInitDialog();

		// The wait cursor is set here, so every exit path below must clear it.
		System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

		// 파일 목록.
		FileList = Find("IDC_FileList", true) as List;
		if (FileList == null)
		{
			System.Windows.Input.Mouse.OverrideCursor = null;
			return;
		}

		FileList.SelectionMode = ListSelectionMode.Single;
		FileList.Commanding += new EventHandler(FileList_Commanding);
		FileList.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;

		// One list row per image, in title order; the pages are reordered only on OK, so Cancel
		// leaves them as they were.
		foreach (string filePath in OcrManager.Instance.imagePathsForTitle)
		{
			try
			{
				Image image = null;
				int[] resolution = new int[2];
				if (0 < OcrUtil.GetImageResolution(filePath, ref resolution))
				{
					// A 32x32 preview is built when either side is at most 8192; only when both
					// sides exceed 8192, or the resolution cannot be read, is the file's icon
					// used.
					if (resolution[0] <= 8192 || resolution[1] <= 8192)
					{
						image = new Image(OcrUtil.CreateBitmapImageFromImageFile(filePath, new System.Drawing.Size(32, 32)));
					}
					else
					{
						image = Image.CreateFromIcon(Engine, filePath);
					}
				}
				else
				{
					image = Image.CreateFromIcon(Engine, filePath);
				}

				System.IO.FileInfo fileInfo = new(filePath);

				string directoryPath = System.IO.Path.GetDirectoryName(filePath);

				HighlightItem highlightItem = HighlightItem.Create(Engine);
				highlightItem.Expression3 = directoryPath;
				highlightItem.Description = OcrUtil.GetFileSize(fileInfo.Length);

				ToolTipData tooltip = new();
				tooltip.Image = image;
				tooltip.Caption = System.IO.Path.GetFileName(filePath);
				tooltip.Desc = highlightItem;
				tooltip.ToolTip = filePath;
				// The row keeps its page's index in the thumbnail strip, which OnOK reorders by.
				tooltip.Tag = FileList.Count;

				FileList.Add(tooltip);
			}
			catch (Exception)
			{
				System.Windows.Input.Mouse.OverrideCursor = null;
				break;
			}
		}

		// Selects the first row so the up and down buttons start in a defined state.
		FileList.SelectedIndex = 0;

		// 위 버튼.
		UpFileButton = Find("IDC_UpFileButton", true) as Button;
		if (UpFileButton == null)
		{
			System.Windows.Input.Mouse.OverrideCursor = null;
			return;
		}
		UpFileButton.Commanding += new EventHandler(UpFileButton_Commanding);

		// 아래 버튼.
		DownFileButton = Find("IDC_DownFileButton", true) as Button;
		if (DownFileButton == null)
		{
			System.Windows.Input.Mouse.OverrideCursor = null;
			return;
		}
		DownFileButton.Commanding += new EventHandler(DownFileButton_Commanding);

		UpdateButtonEnabled();

		System.Windows.Input.Mouse.OverrideCursor = null;
	}

	/// <summary>
	/// Lays the pages out again in the list order (thumbnails, working copies, titles and
	/// rotations together), then shows the first image of the new order.
	/// </summary>
	protected override void OnOK()
	{
		// 변경된 순서로 이미지 준비 시: pages in the rows' order (a page whose row failed to be listed
		// stays in its place after them).
		HocrThumbnailCtrl thumbnails = HocrViewManager.Instance.MainView.ThumbnailCtrl;
		ThumbnailInfo[] pages = new ThumbnailInfo[OcrManager.Instance.imagePaths.Length];
		for (int i = 0; i < pages.Length; i++)
			pages[i] = thumbnails.GetItemAt(i < FileList.Count ? (int)FileList.GetItemAt(i).Tag : i).GetImage().Tag as ThumbnailInfo;

		// As HocrManager.OpenImage lays out the strip, each thumbnail keeping its page's rotation.
		thumbnails.Clear();
		for (int i = 0; i < pages.Length; i++)
		{
			thumbnails.AddThumbnail(pages[i].PathForTitle, pages[i].Path, (i + 1).ToString());
			((ThumbnailInfo)thumbnails.GetItemAt(i).GetImage().Tag).RotateAngle = pages[i].RotateAngle;
			OcrManager.Instance.imagePaths[i] = pages[i].Path;
			OcrManager.Instance.imagePathsForTitle[i] = pages[i].PathForTitle;
			HocrViewManager.Instance.RotateAngles[i] = pages[i].RotateAngle;
		}

		if (pages.Length < OcrManager.MaxImageCount)
			thumbnails.AddCrossThumbnail();
		thumbnails.SelectedIndex = 0;

		// 첫 번째 이미지 화면에 표시.
		OcrManager.Instance.currentImageIndex = 0;
		if (!Hocr.View.HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex]))
			Hocr.View.HocrViewManager.Instance.MainView.ImageView.DrawNullImage();

		// 프레임 타이틀 설정.
		HocrApp.Instance.SetFrameCaption(
			System.IO.Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]),
			System.IO.Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));

		base.OnOK();
	}

	// 아래버튼.
	private void DownFileButton_Commanding(object sender, EventArgs e)
	{
		// Nothing to do with no selection or when the last row is selected.
		int selected_index = FileList.SelectedIndex;
		if ((selected_index < 0) || (selected_index == FileList.Count - 1))
			return;

		ITalretecData col = FileList.GetItemAt(selected_index);
		// Inserting at index + 2 before removing puts the item after its lower neighbour; for
		// example, with index 1 the item is copied to slot 3 and the original in slot 1 is
		// removed, leaving it in slot 2.
		FileList.Insert(selected_index + 2, col);
		FileList.RemoveAt(selected_index);
		FileList.SelectedIndex = selected_index + 1;

		UpdateButtonEnabled();
	}

	// 위버튼.
	private void UpFileButton_Commanding(object sender, EventArgs e)
	{
		int selected_index = FileList.SelectedIndex;
		if (selected_index <= 0)
			return;

		// The upper neighbour is copied below the selected row and then removed, so the selected
		// item moves up by one.
		ITalretecData col = FileList.GetItemAt(selected_index - 1);
		FileList.Insert(selected_index + 1, col);
		FileList.RemoveAt(selected_index - 1);
		FileList.SelectedIndex = selected_index - 1;

		UpdateButtonEnabled();
	}

	private void FileList_Commanding(object sender, EventArgs e)
	{
		UpdateButtonEnabled();
	}

	/// <summary>
	/// Both buttons start enabled and at most one is turned off; a single-row list matches the
	/// first test and only Up is disabled.
	/// </summary>
	private void UpdateButtonEnabled()
	{
		UpFileButton.IsEnabled = true;
		DownFileButton.IsEnabled = true;

		if (FileList.SelectedIndex == 0)
		{
			UpFileButton.IsEnabled = false;
			return;
		}

		if (FileList.SelectedIndex == FileList.Count - 1)
		{
			DownFileButton.IsEnabled = false;
			return;
		}
	}
}
