/*
 * Shows the pages of the current OCR document as a thumbnail strip, usually followed by one "add"
 * tile that runs the open command when clicked. The constructor loads a view, takes its first
 * child as the list and hooks native mouse, drag and drop events plus the list's click, key and
 * command events. A left press on a page arms dragging, a mouse move starts a WPF drag, and Drop
 * moves the item. After a move or delete, OcrManager's image path arrays and HocrViewManager's
 * rotation angles are rebuilt in list order from the ThumbnailInfo stored on each page image. Page
 * thumbnails and the add-tile image are written as PNG files to a Thumbnail folder under the user
 * app-data directory, and Clear deletes that folder.
 */
namespace Hocr.View
{
    using Talretec.Controls;
    using Talretec.Controls.Panels;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Office.Dlg;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Image = Talretec.Controls.Image;
    using Panel = Talretec.Controls.Panels.Panel;
    using Border = System.Windows.Controls.Border;

    /// <summary>
    /// 섬네일 클래스
    /// </summary>
    public class HocrThumbnailCtrl : IDisposable
    {
        /// <summary>
        /// 섬네일 추가를 위한 Tag
        /// </summary>
        public const string ThumbnailAddTag = "ThumbnailAdd";

        /// <summary>
        /// 섬네일을 위한 Tag
        /// </summary>
        private const string ThumbnailTag = "Thumbnail";

        /// <summary>
        /// temporary file name
        /// </summary>
        private const string CrossThumbnailTempFile = "HocrCrossThumbnailTempV1.png";

        /// <summary>
        /// Thumbnail width
        /// </summary>
        private const int ThumbnailWidth = 130;

        /// <summary>
        /// Thumbnail height
        /// </summary>
        private const int ThumbnailHeight = 116;

        /// <summary>
        /// 해제 상태
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Gets 패널
        /// </summary>
        public Panel Panel { get; private set; }

        /// <summary>
        /// Gets or sets selectedIndex의 값을 가져오거나 설정합니다.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.ThumbnailList.SelectedIndex;
            }

            // The setter reads the index back from the list instead of storing value, so
            // LastSelectedIndex holds whatever index the list actually accepted.
            set
            {
                this.ThumbnailList.SelectedIndex = value;
                this.LastSelectedIndex = this.ThumbnailList.SelectedIndex;
            }
        }

        /// <summary>
        /// Gets lastSelectedIndex의 값을 가져옵니다.
        /// </summary>
        public int LastSelectedIndex { get; private set; }

        /// <summary>
        /// Gets 섬네일 갯수
        /// </summary>
        public int ItemsCount
        {
            get
            {
                // The count covers every list item, including a trailing add tile when one is
                // present, so it is one more than the page count in that case.
                return this.ThumbnailList.Count;
            }
        }

        /// <summary>
        /// Gets or sets  섬네일 리스트
        /// </summary>
        private List ThumbnailList
        {
            // Set only by the constructor from the panel's first child; it stays null if the view
            // did not load as a Panel or that child is not a List.
            get; set;
        }

        /// <summary>
        /// Gets or sets 드래그 중 상태
        /// </summary>
        private bool IsDragging
        {
            // Set by a left press on a page thumbnail and cleared only at the end of a Drop run;
            // PreviewMouseMove starts a drag only while this is true.
            get; set;
        }

        /// <summary>
        /// Gets or sets 드래그 한 섬네일의 인덱스
        /// </summary>
        private int DragIndex
        {
            // Index of the dragged item, taken when the drag starts; -1 when no drag is under way.
            get; set;
        }

        /// <summary>
        /// Gets or sets 드랍 된 섬네일의 인덱스
        /// </summary>
        private int DropIndex
        {
            // Index of the item the drag was released on, valid only inside the Drop handler;
            // reset to -1 at every exit of that handler.
            get; set;
        }

        /// <summary>
        /// Gets or sets ThumbnailPath의 값을 가져오거나 설정합니다.
        /// </summary>
        private string ThumbnailPath
        {
            // Folder holding generated thumbnail files. Both bitmap builders set it, and it stays
            // null until one of them runs, so Clear deletes nothing before then.
            get; set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HocrThumbnailCtrl"/> class.
        /// </summary>
        public HocrThumbnailCtrl()
        {
            // The cast yields null if the loaded view is not a Panel, and then no list is wired
            // up.
            this.Panel = HocrApp.ControlEngine.FrameSite.LoadView("hocr_thumbnailview.xml", Talretec.Controls.ContainerType.Panel) as Panel;
            if (null != this.Panel)
            {
                this.ThumbnailList = this.Panel.GetAt(0) as List;
                if (null != this.ThumbnailList)
                {
                    // Dropping must be allowed for the Drop handler to fire when thumbnails are
                    // reordered; a press on the add tile turns this off again.
                    this.ThumbnailList.GetNativeImpl().AllowDrop = true;
                    this.ThumbnailList.GetNativeImpl().ToolTip = null;
                    this.ThumbnailList.GetNativeImpl().PreviewMouseRightButtonUp += new MouseButtonEventHandler(this.HocrThumbnailCtrl_PreviewMouseRightButtonUp);
                    this.ThumbnailList.GetNativeImpl().PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.HocrThumbnailCtrl_PreviewMouseLeftButtonDown);
                    this.ThumbnailList.GetNativeImpl().PreviewMouseMove += new MouseEventHandler(this.HocrThumbnailCtrl_PreviewMouseMove);
                    this.ThumbnailList.GetNativeImpl().Drop += new DragEventHandler(this.HocrThumbnailCtrl_Drop);
                    this.ThumbnailList.GetNativeImpl().Loaded += new RoutedEventHandler(this.HocrThumbnailView_Loaded);
                    // Every item is 130×116; the thumbnail builders size their bitmaps relative to
                    // these same constants.
                    this.ThumbnailList.ItemSize = new Size(ThumbnailWidth, ThumbnailHeight);
                    this.ThumbnailList.Background = (Color)HocrApp.ControlEngine.SkinManager.Dic["No1"];
                    this.ThumbnailList.SelectionMode = ListSelectionMode.Single;
                    this.ThumbnailList.Style = ListItemStyle.BottomText;
                    this.ThumbnailList.ItemBorderVisibility = true;
                    this.ThumbnailList.ItemClick += new EventHandler(this.ThumbnailList_ItemClick);
                    this.ThumbnailList.KeyDown += new KeyEventHandler(this.ThumbnailList_KeyDown);
                    this.ThumbnailList.Commanding += new EventHandler(this.ThumbnailList_Commanding);
                    // Going through the property also sets LastSelectedIndex to what the list
                    // reports.
                    this.SelectedIndex = -1;
                }
            }

            // Repeated outside the null checks so the value is -1 even when the panel or list was
            // not created.
            this.LastSelectedIndex = -1;

            this.IsDragging = false;
            this.DragIndex = -1;
            this.DropIndex = -1;

            this.ThumbnailPath = null;
        }

        /// <summary>
        /// 섬네일 리스트의 테두리를 제거합니다
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void HocrThumbnailView_Loaded(object sender, RoutedEventArgs e)
        {
            // The border can only be found once the template has been applied, which is why this
            // runs from the Loaded event and not from the constructor.
            var itemsPanel = this.ThumbnailList.GetNativeImpl() as Talretec.Controls.Native.ListImpl;
            if (itemsPanel != null)
            {
                // Looks up the template part named PART_Root in the native list's template.
                var border = (Border)itemsPanel.Template.FindName("PART_Root", itemsPanel);
                if (border != null)
                {
                    // Setting the thickness to zero hides the list's outer frame; item borders
                    // stay on because of ItemBorderVisibility.
                    border.BorderThickness = new Thickness(0);
                }
            }
        }

        /// <summary>
        /// 자원을 해제합니다
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the list is not cleared or unhooked twice.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Clear runs first: it empties the list and deletes the thumbnail folder, and only
                // then are the handlers removed.
                this.Clear();
                this.UnregisterEvent();
            }

            this.disposed = true;
        }

        /// <summary>
        /// 이벤트 해제
        /// </summary>
        private void UnregisterEvent()
        {
            // Mirrors the subscriptions made in the constructor. Removing a newly built delegate
            // works because delegates compare equal when they have the same target and method.
            if (null != this.ThumbnailList)
            {
                this.ThumbnailList.GetNativeImpl().PreviewMouseRightButtonUp -= new MouseButtonEventHandler(this.HocrThumbnailCtrl_PreviewMouseRightButtonUp);
                this.ThumbnailList.GetNativeImpl().PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(this.HocrThumbnailCtrl_PreviewMouseLeftButtonDown);
                this.ThumbnailList.GetNativeImpl().PreviewMouseMove -= new MouseEventHandler(this.HocrThumbnailCtrl_PreviewMouseMove);
                this.ThumbnailList.GetNativeImpl().Drop -= new DragEventHandler(this.HocrThumbnailCtrl_Drop);

                this.ThumbnailList.ItemClick -= new EventHandler(this.ThumbnailList_ItemClick);
                this.ThumbnailList.KeyDown -= new KeyEventHandler(this.ThumbnailList_KeyDown);
                this.ThumbnailList.Commanding -= new EventHandler(this.ThumbnailList_Commanding);
                this.ThumbnailList.GetNativeImpl().Loaded -= new RoutedEventHandler(this.HocrThumbnailView_Loaded);
            }
        }

        /// <summary>
        /// 섬네일 리스트 메뉴 버튼에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void HocrThumbnailCtrl_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The click point is hit-tested against the native list, and FindAncestor walks up
            // from the hit element to its ListBoxItem. The left-button and Drop handlers locate
            // their item the same way.
            Point p = e.GetPosition(this.ThumbnailList.GetNativeImpl());
            IInputElement ie = this.ThumbnailList.GetNativeImpl().InputHitTest(p);
            ListBoxItem cont = this.FindAncestor<ListBoxItem>(ie as DependencyObject);

            if ((null == cont) || !(cont.Content is Talretec.Controls.Data))
            {
                return;
            }

            Talretec.Controls.Data itemData = cont.Content as Talretec.Controls.Data;
            // The menu opens only for a page thumbnail: the add tile, empty space and an empty
            // list are all ignored.
            if ((null == itemData) || ((itemData.Tag as string) != ThumbnailTag) || (0 >= this.ItemsCount))
            {
                return;
            }

            // If the menu cannot be loaded, the click does nothing.
            Talretec.Controls.Views.ContextMenu contextMenu = HocrApp.ContextMenuManager.Load("IDC_ThumbnailViewMenu", true);
            if (null == contextMenu)
            {
                return;
            }

            HocrApp.ContextMenuManager.Open(contextMenu);
        }

        /// <summary>
        /// 섬네일 리스트에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void HocrThumbnailCtrl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this.ThumbnailList.GetNativeImpl());
            IInputElement ie = this.ThumbnailList.GetNativeImpl().InputHitTest(p);
            ListBoxItem cont = this.FindAncestor<ListBoxItem>(ie as DependencyObject);

            if ((null == cont) || !(cont.Content is Talretec.Controls.Data))
            {
                return;
            }

            Talretec.Controls.Data itemData = cont.Content as Talretec.Controls.Data;
            // Pressing on a page arms a possible drag. The flag stays set until a Drop run clears
            // it, even if the button is released without moving.
            if ((null != itemData) && (itemData.Tag as string) == ThumbnailTag)
            {
                this.ThumbnailList.GetNativeImpl().AllowDrop = true;
                this.IsDragging = true;
            }
            else if ((null != itemData) && (itemData.Tag as string) == ThumbnailAddTag)
            {
                // Pressing the add tile turns off dropping on the list, so Drop events stop until
                // a page is pressed again. IsDragging is not set here, so no drag starts from the
                // tile.
                this.ThumbnailList.GetNativeImpl().AllowDrop = false;
            }
        }

        /// <summary>
        /// 섬네일 리스트에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void HocrThumbnailCtrl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only after a press on a page has armed it and while the left button is
            // still held down.
            if (!this.IsDragging || (e.LeftButton != MouseButtonState.Pressed))
            {
                return;
            }

            ListBoxItem listBoxItem = this.FindAncestor<ListBoxItem>(e.OriginalSource as DependencyObject);
            if ((null == listBoxItem) || (null == listBoxItem.Content))
            {
                return;
            }

            if (listBoxItem.Content is Talretec.Controls.Data)
            {
                Talretec.Controls.Data itemData = listBoxItem.Content as Talretec.Controls.Data;
                if (null != itemData)
                {
                    // The source index is captured before the drag starts, because DoDragDrop does
                    // not return until the drop has finished.
                    this.DragIndex = this.ThumbnailList.GetItemIndex(itemData);
                    // The data format name is the ThumbnailTag string, which lets Drop reject
                    // anything else, such as files dragged in from outside.
                    DataObject data = new DataObject(ThumbnailTag, itemData);
                    // WPF's DoDragDrop runs synchronously, so the Drop handler below runs inside
                    // this call when the item is released over the list.
                    DragDrop.DoDragDrop(listBoxItem, data, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// 섬네일 리스트에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void HocrThumbnailCtrl_Drop(object sender, DragEventArgs e)
        {
            // Foreign drag data only resets the drag state and leaves the list untouched.
            if (!e.Data.GetDataPresent(ThumbnailTag))
            {
                this.IsDragging = false;
                this.DragIndex = -1;
                this.DropIndex = -1;
                return;
            }

            Point p = e.GetPosition(this.ThumbnailList.GetNativeImpl());
            IInputElement ie = this.ThumbnailList.GetNativeImpl().InputHitTest(p);
            ListBoxItem cont = this.FindAncestor<ListBoxItem>(ie as DependencyObject);

            // A release over empty space, away from any item, cancels the move.
            if ((null == cont) || (null == cont.Content))
            {
                this.IsDragging = false;
                this.DragIndex = -1;
                this.DropIndex = -1;
                return;
            }

            if (cont.Content is Talretec.Controls.Data)
            {
                Talretec.Controls.Data itemData = cont.Content as Talretec.Controls.Data;
                // A release on the add tile skips the move and falls through to the reset at the
                // end.
                if ((null != itemData) && ((itemData.Tag as string) != ThumbnailAddTag))
                {
                    // The target index is read before the dragged item is removed, so the item
                    // ends up at the target's original position.
                    this.DropIndex = this.ThumbnailList.GetItemIndex(itemData);

                    if (0 > this.DropIndex)
                    {
                        this.IsDragging = false;
                        this.DragIndex = -1;
                        this.DropIndex = -1;
                        return;
                    }

                    // A new Data is built from the dragged item's caption, image and tag, because
                    // the original entry is removed on the next line.
                    Talretec.Controls.Data copyData = (e.Data.GetData(ThumbnailTag) as Talretec.Controls.Data);
                    Talretec.Controls.Data itemNew = new Talretec.Controls.Data(copyData.Caption, copyData.Image, copyData.Tag);
                    // Remove, then insert at the old target index. Example with pages 0 to 4:
                    // dragging 1 onto 3 gives 0,2,3,1,4, so a forward move lands after the target.
                    // Dragging 3 onto 1 gives 0,3,1,2,4, so a backward move lands before it.
                    this.ThumbnailList.RemoveAt(this.DragIndex);
                    this.ThumbnailList.Insert(this.DropIndex, itemNew);
                    // The OCR side's current page follows the moved item to its new position.
                    OcrManager.Instance.currentImageIndex = this.DropIndex;

                    this.SelectedIndex = this.DropIndex;
                    this.FocusSelectedItem();

                    if (null != HocrApp.Instance.StatusBarCurrentImageIndexEdit)
                    {
                        // The status box shows a 1-based number, so a drop at index 3 shows "4".
                        HocrApp.Instance.StatusBarCurrentImageIndexEdit.Text = (this.DropIndex + 1).ToString();
                    }

                    int count = this.ItemsCount;
                    // A layout update is requested only when the drop index is 0 or equals the
                    // last index of the whole list; count here still includes any add tile.
                    if ((this.DropIndex == 0) || (this.DropIndex == (count - 1)))
                    {
                        HocrApp.Framework.Update(Talretec.Controls.Frameworks.FrameworkUpdateFlags.Layout);
                    }

                    // ThumbnailAdd tag items
                    if ((this.ThumbnailList.GetItemAt(count - 1).Tag as string) == ThumbnailAddTag)
                    {
                        count--;
                    }

                    // Both path arrays are replaced with arrays of the page count, then filled in
                    // list order.
                    OcrManager.Instance.imagePaths = new string[count];
                    OcrManager.Instance.imagePathsForTitle = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        ITalretecData data = this.ThumbnailList.GetItemAt(i);
                        if (null != data && (data.Tag as string) == ThumbnailTag)
                        {
                            // Captions are renumbered from 1. In the move example above, the page
                            // now at index 3 becomes "4" and its paths go to slot 3.
                            data.Caption = (i + 1).ToString();
                            ThumbnailInfo tInfo = data.GetImage().Tag as ThumbnailInfo;
                            if (null != tInfo)
                            {
                                OcrManager.Instance.imagePathsForTitle[i] = tInfo.PathForTitle;
                                OcrManager.Instance.imagePaths[i] = tInfo.Path;
                                // The rotation for slot i is taken from the ThumbnailInfo that
                                // travelled with the image, so each angle stays with its page.
                                HocrViewManager.Instance.RotateAngles[i] = tInfo.RotateAngle;
                            }
                        }
                    }
                }
            }

            // Every successful or ignored drop ends here, which disarms dragging until the next
            // press on a page.
            this.IsDragging = false;
            this.DragIndex = -1;
            this.DropIndex = -1;
        }

        /// <summary>
        /// 섬네일 리스트에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void ThumbnailList_ItemClick(object sender, EventArgs e)
        {
            if (null != this.ThumbnailList)
            {
                // The first selected item is used; the list is in Single selection mode.
                Data itemData = this.ThumbnailList.SelectedItems[0];
                if (null != itemData)
                {
                    string tag = (itemData.Tag as string);
                    if ((null != tag) && (tag == ThumbnailAddTag))
                    {
                        // The add tile is removed from the list before the open command runs;
                        // DelThumbnail is one place that appends it again through
                        // AddCrossThumbnail.
                        this.ThumbnailList.RemoveAt(this.ThumbnailList.SelectedIndexes[0]);

                        // Open Document
                        HocrApp.ControlEngine.ActorManager.Run("OpenDlg", null);
                    }
                }
            }
        }

        /// <summary>
        /// 섬네일 리스트에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void ThumbnailList_KeyDown(object sender, KeyEventArgs e)
        {
            if ((Key.Up == e.Key) || (Key.Down == e.Key))
            {
                // An arrow key with an empty list only clears the selection.
                if ((0 >= this.SelectedIndex) && (0 == this.ItemsCount))
                {
                    this.SelectedIndex = -1;
                    return;
                }
            }

            if ((Key.Up == e.Key) && (0 < this.SelectedIndex))
            {
                // Up is handled here only when the list shows one column; with more columns this
                // handler leaves the selection alone.
                if ((null != this.ThumbnailList) && (1 == this.ThumbnailList.CurrentColCount))
                {
                    this.SelectedIndex--;
                    this.ShowSelectedItem();
                }
            }
            else if ((Key.Down == e.Key) && (this.SelectedIndex < (this.ItemsCount - 1)))
            {
                // Down checks whether the last item is the add tile.
                ITalretecData tData = this.ThumbnailList.GetItemAt(this.ItemsCount - 1);
                if (null != tData)
                {
                    string tag = (tData.Tag as string);
                    // Example: 7 items (6 pages and the tile), 3 columns, selection at 3. Then
                    // 7−3−3 = 1 ≤ 3, so the selection is set to 3−3 = 0, focused, and the handler
                    // returns.
                    if ((null != tag) && (tag == ThumbnailAddTag) &&
                            ((this.ItemsCount - this.SelectedIndex - this.ThumbnailList.CurrentColCount) <= this.ThumbnailList.CurrentColCount))
                    {
                        this.SelectedIndex = this.SelectedIndex - this.ThumbnailList.CurrentColCount;
                        this.FocusSelectedItem();
                        return;
                    }
                }

                // List Box 가 1열일 때만 실행
                if ((null != this.ThumbnailList) && (1 == this.ThumbnailList.CurrentColCount))
                {
                    // As with Up, Down moves the selection here only in a one-column layout.
                    this.SelectedIndex++;
                    this.ShowSelectedItem();
                }
            }
            else if (Key.Delete == e.Key)
            {
                this.DelThumbnail();
            }
        }

        /// <summary>
        /// 섬네일 리스트에 대한 control 이벤트를 처리 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void ThumbnailList_Commanding(object sender, EventArgs e)
        {
            // The list's command event refreshes the status-bar page number through the same path
            // as keyboard moves.
            this.ShowSelectedItem();
        }

        /// <summary>
        /// 섬네일 제거 함수
        /// </summary>
        public void DelThumbnail()
        {
            // At least two items are needed, for example one page plus the add tile; a lone item
            // is never deleted here.
            if (1 >= this.ItemsCount)
            {
                return;
            }

            int selIdx = -1;

            // Find selected item index.
            List<int> indexList = this.ThumbnailList.SelectedIndexes as List<int>;
            // Picks the index to select afterwards. With 4 pages, deleting page 3 (the last)
            // selects 2, and deleting page 1 selects 1, which then holds the former page 2.
            if (indexList[indexList.Count - 1] == OcrManager.Instance.imagePaths.Length - 1)
            {
                selIdx = (0 < indexList[0]) ? indexList[0] - 1 : 0;
            }
            else
            {
                selIdx = indexList[0];
            }

            // Remove Thumbnail
            int removeCnt = 0;
            // Each removal shifts the later items down by one, so the offset grows. For ascending
            // indexes 1 and 3, the code removes at 1 and then at 2.
            for (int i = 0; i < indexList.Count; i++)
            {
                this.ThumbnailList.RemoveAt(indexList[i] - removeCnt);
                removeCnt++;
            }

            if (null != HocrApp.Instance.StatusBarCurrentImageIndexEdit)
            {
                HocrApp.Instance.StatusBarCurrentImageIndexEdit.Text = (this.DropIndex + 1).ToString();
            }

            // The new page count is the old path count minus the removed ones, clamped at 0.
            int listCnt = OcrManager.Instance.imagePaths.Length - indexList.Count;
            if (0 > listCnt)
            {
                listCnt = 0;
            }

            OcrManager.Instance.imagePaths = new string[listCnt];
            OcrManager.Instance.imagePathsForTitle = new string[listCnt];
            // Page captions are renumbered from 1 and the path arrays and rotations rebuilt in list
            // order, so they stay in step with what the strip shows.
            for (int i = 0; i < listCnt; i++)
            {
                ITalretecData data = this.ThumbnailList.GetItemAt(i);
                if (null != data && (data.Tag as string) == ThumbnailTag)
                {
                    data.Caption = (i + 1).ToString();
                    // RotateAngles is written in place rather than reallocated, so only its first
                    // listCnt entries are refreshed.
                    ThumbnailInfo tInfo = data.GetImage().Tag as ThumbnailInfo;
                    if (null != tInfo)
                    {
                        OcrManager.Instance.imagePaths[i] = tInfo.Path;
                        OcrManager.Instance.imagePathsForTitle[i] = tInfo.PathForTitle;
                        HocrViewManager.Instance.RotateAngles[i] = tInfo.RotateAngle;
                    }
                }
            }

            // Count 0
            if (0 == listCnt && 0 == this.ItemsCount)
            {
                HocrApp.Instance.SetFrameCaption(null, null);
                HocrViewManager.Instance.MainView.ImageView.DrawNullImage();
                this.SelectedIndex = -1;
                OcrManager.Instance.currentImageIndex = 0;
                HocrApp.Framework.Update(Talretec.Controls.Frameworks.FrameworkUpdateFlags.Layout);
                return;
            }
            else
            {
                // When pages remain but the last item is not the add tile, a new tile is appended
                // so the strip always ends with one.
                ITalretecData idx = this.ThumbnailList.GetItemAt(this.ItemsCount - 1);
                if (null != idx && (idx.Tag as string) != ThumbnailAddTag)
                {
                    this.AddCrossThumbnail();
                }
            }

            // Count 1
            if (this.ItemsCount == 1)
            {
                this.ThumbnailList.RemoveAt(0);
                HocrApp.Instance.SetFrameCaption(null, null);
                HocrViewManager.Instance.MainView.ImageView.DrawNullImage();
                this.SelectedIndex = -1;
                OcrManager.Instance.currentImageIndex = 0;
                HocrApp.Framework.Update(Talretec.Controls.Frameworks.FrameworkUpdateFlags.Layout);
            }
            else
            {
                // Active other ThumbnailItem
                this.SelectedIndex = selIdx;
                // The OCR side's current index is taken from what the list actually selected.
                OcrManager.Instance.currentImageIndex = this.SelectedIndex;
                this.ShowSelectedItem();
                this.FocusSelectedItem();
            }
        }

        /// <summary>
        /// 섬네일 추가 함수
        /// </summary>
        /// <param name="pathForTitle">pathForTitle</param>
        /// <param name="thumbnailPath">thumbnailPath</param>
        /// <param name="caption">caption</param>
        public void AddThumbnail(string pathForTitle, string thumbnailPath, string caption)
        {
            // The source image is scaled into a PNG file in the thumbnail folder and read back; a
            // null result means nothing is added.
            BitmapImage bitmapImage = this.CreateThumbnailBitmapImage(HocrApp.ControlEngine, thumbnailPath, ThumbnailWidth, ThumbnailHeight, System.Drawing.Imaging.ImageFormat.Png);
            if (null != bitmapImage)
            {
                Image imgData = new Image(bitmapImage);
                // The ThumbnailInfo tag keeps both paths and a starting rotation of 0. Drop and
                // DelThumbnail read this tag to rebuild the path and angle arrays.
                imgData.Tag = new ThumbnailInfo(pathForTitle, thumbnailPath, 0.0);
                // The new page is appended at the very end, so an add tile already present will no
                // longer be the last item.
                this.ThumbnailList.Add(new Talretec.Controls.Data(caption, imgData, ThumbnailTag));
            }
        }

        /// <summary>
        /// 섬네일 추가 함수
        /// </summary>
        public void AddCrossThumbnail()
        {
            Image crossImg = HocrApp.ControlEngine.ImageManager.GetImage("lg_cross.png");
            BitmapImage crossBmpImg = this.CreateCrossThumbnailBitmapImage(HocrApp.ControlEngine, crossImg, ImageFormat.Png);
            // The source image is disposed right away, because the rendered bitmap is loaded fully
            // into memory from the file.
            crossImg.Dispose();

            if (null != crossBmpImg)
            {
                Image data = new Image(crossBmpImg);

                // The tile has no caption; its ThumbnailAddTag is what every handler checks to
                // tell it apart from pages.
                this.ThumbnailList.Add(new Talretec.Controls.Data(null, data, ThumbnailAddTag));
            }
        }

        /// <summary>
        /// 섬네일 리스트 정리 함수
        /// </summary>
        public void Clear()
        {
            // Removing from the end avoids shifting the remaining items on each removal.
            while (this.ThumbnailList.Count > 0)
            {
                this.ThumbnailList.RemoveAt(this.ThumbnailList.Count - 1);
            }

            if (!string.IsNullOrEmpty(this.ThumbnailPath))
            {
                // A recursive delete removes every generated thumbnail, including the cached
                // add-tile file, so the next tile is rendered afresh.
                DirectoryInfo info = new DirectoryInfo(this.ThumbnailPath);
                if (info.Exists)
                {
                    info.Delete(true);
                }
            }
        }

        /// <summary>
        /// 선택된 섬네일을 강조하여 포커스를 잡음
        /// </summary>
        public void FocusSelectedItem()
        {
            ListBox lvbox = this.ThumbnailList.GetNativeImpl() as ListBox;
            if (null != lvbox)
            {
                // The layout pass makes the list generate a container for an item that was just
                // inserted or selected. ContainerFromItem returns null when none exists, and then
                // nothing is focused.
                lvbox.UpdateLayout();
                ListBoxItem item = lvbox.ItemContainerGenerator.ContainerFromItem(lvbox.SelectedItem) as ListBoxItem;
                if (null != item)
                {
                    item.Focus();
                }
            }
        }

        /// <summary>
        /// 인덱스에 해당하는 섬네일 데이터를 구함
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>섬네일 데이터</returns>
        public ITalretecData GetItemAt(int index)
        {
            // The index counts every list item, including the add tile.
            return this.ThumbnailList.GetItemAt(index);
        }

        /// <summary>
        /// 인덱스에 해당하는 섬네털을 제거
        /// </summary>
        /// <param name="index">index</param>
        public void RemoveItemAt(int index)
        {
            this.ThumbnailList.RemoveAt(index);
        }

        /// <summary>
        /// 조상을 찾아스
        /// </summary>
        /// <typeparam name="Ancestor">조상</typeparam>
        /// <param name="dependencyObject">dependencyObject</param>
        /// <returns>찾은 조상의 객체</returns>
        private Ancestor FindAncestor<Ancestor>(DependencyObject dependencyObject)
                    where Ancestor : DependencyObject
        {
            // The walk starts with the element itself, so an element that already has the
            // requested type is returned unchanged.
            do
            {
                if (dependencyObject is Ancestor)
                {
                    return (Ancestor)dependencyObject;
                }

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            while (null != dependencyObject);

            // Reached when the walk reaches the root without a match, so the caller receives null.
            return default(Ancestor);
        }

        /// <summary>
        /// Show selected thumb-nail image.
        /// 섬네일 이미지 표시
        /// </summary>
        private void ShowSelectedItem()
        {
            // The display is driven through the status-bar box: it receives the 1-based number, so
            // index 2 shows "3", before being handed to ActorManager.Run.
            if (null == this.ThumbnailList)
            {
                return;
            }

            Talretec.Controls.Data itemData = this.ThumbnailList.SelectedItem;
            if (null != itemData)
            {
                string tag = (itemData.Tag as string);
                // Nothing happens for the add tile or when the status box is absent.
                if ((null != tag) && (tag == ThumbnailTag) && (null != HocrApp.Instance.StatusBarCurrentImageIndexEdit))
                {
                    HocrApp.Instance.StatusBarCurrentImageIndexEdit.Text = (this.SelectedIndex + 1).ToString();
                    HocrApp.ControlEngine.ActorManager.Run(HocrApp.Instance.StatusBarCurrentImageIndexEdit, null);
                }
            }
        }

        /// <summary>
        /// 섬네일 이미지 생성
        /// </summary>
        /// <param name="engine">engine</param>
        /// <param name="imagePath">image path</param>
        /// <param name="bitmapImageWidth">thumbnail width</param>
        /// <param name="bitmapImageHeight">thumbnail width</param>
        /// <param name="bitmapImageFormat">thumbnail format</param>
        /// <returns>BitmapImage</returns>
        private BitmapImage CreateThumbnailBitmapImage(Talretec.Controls.Engine engine, string imagePath, int bitmapImageWidth, int bitmapImageHeight, ImageFormat bitmapImageFormat)
        {
            // 섬네일 파일이 저장될 폴더 : AppDataUserAppDir/Thumbnail/
            this.ThumbnailPath = (engine.PathManager.AppDataUserAppDir + "Thumbnail\\");
            // The folder is created on first use; ThumbnailPath is reassigned here on every call.
            DirectoryInfo info = new DirectoryInfo(this.ThumbnailPath);

            if (!info.Exists)
            {
                info.Create();
            }

            // GetThumbnailImage requires an abort callback; this one never asks to abort.
            System.Drawing.Image.GetThumbnailImageAbort thumCallback = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);
            // A unique file name is built from the source's base name and the lowercase format
            // name ("png"); the last argument is passed to OcrUtil.MakeUniquePath as given.
            string thumbnailPath = OcrUtil.MakeUniquePath(this.ThumbnailPath, Path.GetFileNameWithoutExtension(imagePath), bitmapImageFormat.ToString().ToLower(), 200);

            // Create, save file
            if (!string.IsNullOrEmpty(thumbnailPath))
            {
                System.Drawing.Bitmap bitmapData = new System.Drawing.Bitmap(imagePath);
                // The thumbnail is drawn at 114×80 pixels (130−16 by 116−36), stretched to exactly
                // that size regardless of the source's aspect ratio.
                var thumbnail = bitmapData.GetThumbnailImage(bitmapImageWidth - 16, bitmapImageHeight - 36, thumCallback, IntPtr.Zero);
                thumbnail.Save(thumbnailPath, bitmapImageFormat);

                bitmapData.Dispose();
            }

            // 섬네일
            BitmapImage imgTile = null;
            // If no unique path was produced, File.Exists is false and the method returns null.
            if (File.Exists(thumbnailPath))
            {
                FileStream fsTile = null;

                try
                {
                    fsTile = File.Open(thumbnailPath, FileMode.Open, FileAccess.Read, FileShare.None);

                    imgTile = new BitmapImage();
                    imgTile.BeginInit();
                    imgTile.StreamSource = fsTile;
                    // OnLoad decodes the whole file during EndInit, so the stream can be closed in
                    // the finally block without keeping the file locked. CacheOption must be set
                    // before EndInit for this to work.
                    imgTile.CacheOption = BitmapCacheOption.OnLoad;
                    imgTile.EndInit();
                }
                catch (Exception)
                {
                    if (null != imgTile && null != imgTile.StreamSource)
                    {
                        imgTile.StreamSource.Dispose();
                    }

                    // Any read or decode failure turns into a null result and does not throw.
                    imgTile = null;
                }
                finally
                {
                    if (null != fsTile)
                    {
                        fsTile.Close();
                        fsTile = null;
                    }
                }
            }

            // Return
            return imgTile;
        }

        /// <summary>
        /// 섬네일 이미지 생성
        /// </summary>
        /// <param name="engine">engine</param>
        /// <param name="vectorImage">talretec image vector</param>
        /// <param name="bitmapImageFormat">thumbnail format</param>
        /// <returns>BitmapImage</returns>
        private BitmapImage CreateCrossThumbnailBitmapImage(Talretec.Controls.Engine engine, Image vectorImage, ImageFormat bitmapImageFormat)
        {
            // 섬네일 파일이 저장될 폴더 : AppDataUserAppDir/Thumbnail/
            this.ThumbnailPath = (engine.PathManager.AppDataUserAppDir + "Thumbnail\\");
            DirectoryInfo info = new DirectoryInfo(this.ThumbnailPath);

            if (!info.Exists)
            {
                info.Create();
            }

            // write temporary file
            string thumbnailPath = ThumbnailPath + CrossThumbnailTempFile;

            // Create, save file
            if (null != vectorImage && !string.IsNullOrEmpty(thumbnailPath))
            {
                if (!File.Exists(thumbnailPath))
                {
                    DrawingImage image = vectorImage.Source as DrawingImage;
                    if (image != null)
                    {
                        DrawingVisual drawingVisual = new DrawingVisual();
                        DrawingContext drawingContext = drawingVisual.RenderOpen();
                        // The drawing is centred in a 130×100 area. A 48×48 drawing, for example,
                        // is placed at left (130−48)/2 = 41 and top (116−48−16)/2 = 26.
                        drawingContext.DrawImage(image, new Rect(new Point((ThumbnailWidth - image.Width) / 2, (ThumbnailHeight - image.Height - 16) / 2), new Size(image.Width, image.Height)));

                        drawingContext.Close();

                        // 96 dpi makes one pixel equal one device-independent unit, so the bitmap
                        // is exactly 130×100 pixels.
                        RenderTargetBitmap bmp = new RenderTargetBitmap(ThumbnailWidth, ThumbnailHeight - 16, 96, 96, PixelFormats.Pbgra32);
                        bmp.Render(drawingVisual);
                        using (FileStream stream = new FileStream(thumbnailPath, FileMode.Create))
                        {
                            PngBitmapEncoder encoder = new PngBitmapEncoder();
                            encoder.Frames.Add(BitmapFrame.Create(bmp));
                            encoder.Save(stream);
                        }
                    }
                }
            }

            // 섬네일
            BitmapImage imgTile = null;
            // The file is read back exactly as in CreateThumbnailBitmapImage, and any failure
            // yields null.
            if (null != vectorImage && File.Exists(thumbnailPath))
            {
                FileStream fsTile = null;

                try
                {
                    fsTile = File.Open(thumbnailPath, FileMode.Open, FileAccess.Read, FileShare.None);

                    imgTile = new BitmapImage();
                    imgTile.BeginInit();
                    imgTile.StreamSource = fsTile;
                    imgTile.CacheOption = BitmapCacheOption.OnLoad;
                    imgTile.EndInit();
                }
                catch (Exception)
                {
                    if (null != imgTile && null != imgTile.StreamSource)
                    {
                        imgTile.StreamSource.Dispose();
                    }

                    imgTile = null;
                }
                finally
                {
                    if (null != fsTile)
                    {
                        fsTile.Close();
                        fsTile = null;
                    }
                }
            }

            // Return
            return imgTile;
        }

        /// <summary>
        /// 섬네일 콜백 함수
        /// </summary>
        /// <returns>항상 false</returns>
        private static bool ThumbnailCallback()
        {
            // Returning false means thumbnail creation is never aborted.
            return false;
        }
    }
}
