/*
 * Abstract base for list widgets whose item images are drawn on demand. Subclasses supply the item
 * count, group index and selected index for a list id. An empty list is initialised and filled
 * with blank placeholder images whose RequestSource event triggers drawing. On later updates each
 * item is checked against the frame, and items needing a redraw get fresh placeholders or are
 * invalidated and queued. The selection is set from OnGetSelectedIndex at the end of every update.
 */
namespace Hcl.Updater
{
    using System.Collections;
    using Talretec.Controls.Widgets;
    using Talretec.Controls;
    using Talretec.Foundation.Interface;

    /// <summary>
    /// 리스트에서 아이템 코드가 그려져야하는 Updater의 경우 사용되는 Class
    /// </summary>
    internal abstract class HclListOwnerDrawUpdater : HclOwnerDrawUpdater
    {
        protected abstract int OnGetItemCount(string id);

        protected abstract int OnGetGroupIndex(string id);

        protected abstract int OnGetSelectedIndex(string id);

        /// <summary>
        /// Adds one item per OnGetItemCount, which is called again on each loop test. Each
        /// placeholder carries an HclOwnerDrawingInfo with the group index, the item and the list,
        /// so Image_RequestSource knows what to draw. The list reference itself is not reassigned.
        /// </summary>
        protected void SetListItems(ref List list)
        {
            for (int i = 0; i < OnGetItemCount(list.Id); ++i)
            {
                var data = new Talretec.Controls.Data();
                data.Image = Talretec.Controls.Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
                data.Image.Tag = new HclOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, 0, list);
                data.Image.RequestSource += Image_RequestSource;
                list.Add(data);
            }
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (widget == null)
                return;

            Talretec.Controls.Widgets.List listWidget = widget as Talretec.Controls.Widgets.List;
            if (listWidget == null)
                return;

            // Lets subclasses adjust the list before the emptiness test below.
            OnCheckItemCount(listWidget);

            if (listWidget.Count == 0)
            {
                OnInitList(listWidget);
                SetListItems(ref listWidget);
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Talretec.Controls.Widgets.List listWidget = widget as Talretec.Controls.Widgets.List;
            if (listWidget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            OnCheckItemCount(listWidget);

            if (listWidget.Count == 0)
            {
                OnInitList(listWidget);
                SetListItems(ref listWidget);
            }
            else
            {
                // Tracks the position of data in ItemsSource; it is incremented on both branches
                // so the two stay aligned.
                int index = 0;
                ArrayList resetIndex = new ArrayList();
                foreach (Talretec.Controls.Data data in listWidget.ItemsSource)
                {
                    int actionId = OnGetActionId();
                    int groupIndex = OnGetGroupIndex(listWidget.Id);
                    // The size compared with the frame is in pixels when ApplyDPI is set and in
                    // DIP otherwise, matching what OnGetDrawItem requests.
                    int width = ImageWidth;
                    int height = ImageHeight;
                    // 기존 Item Size가 DPI에 따라 변경된 경우, ResetOwnerDraw을 하기 위한 조건
                    if (ApplyDPI)
                    {
                        width = (int)CoordinateUtil.DipToPixel(ImageWidth, true);
                        height = (int)CoordinateUtil.DipToPixel(ImageHeight, false);
                    }
                    // An item is redrawn when the frame asks for it, or when its image is missing
                    // or marked invalid.
                    if (frame.IsResetOwnerDraw(actionId, groupIndex, index, width, height) || data.Image == null || !data.Image.IsValid)
                    {
                        resetIndex.Add(index);
                        HclApp.ControlEngine.ImageManager.ResetOwnerDraw(
                            actionId,
                            groupIndex,
                            index,
                            listWidget.ItemsSource.GetAt(index),
                            new HclOwnerDrawingInfo(groupIndex, null, 0, widget),
                            ImageWidth,
                            ImageHeight,
                            Image_RequestSource);
                        // data.Image may be null here when the null-image condition above was
                        // true.
                        ++index;
                        // A pending dispatcher operation on the old image is reset so
                        // ReOwnerDrawItem can queue a new one later.
                        if (data.Image != null && data.Image.DispatcherOperation != null)
                        {
                            if (data.Image.DispatcherOperation.Status == System.Windows.Threading.DispatcherOperationStatus.Pending)
                            {
                                Talretec.Controls.Image.ResetDispatcherOperation(data.Image);
                            }
                        }
                    }
                    else
                    {
                        ++index;
                    }
                }

                // Reset items are handled in a second pass, after enumeration of ItemsSource has
                // finished.
                foreach (int i in resetIndex)
                {
                    Talretec.Controls.Data data = listWidget.ItemsSource.GetAt(i);
                    if (data != null)
                    {
                        // With IsOwnerDrawItemClear true, the default, the item gets a new blank
                        // image that draws when requested; otherwise the existing image stays, is
                        // marked invalid and is queued for redrawing at once.
                        if (IsOwnerDrawItemClear() || data.Image == null)
                        {
                            data.Image = Talretec.Controls.Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
                            data.Image.Tag = new HclOwnerDrawingInfo(OnGetGroupIndex(listWidget.Id), data, 0, widget);
                            data.Image.RequestSource += Image_RequestSource;
                        }
                        else
                        {
                            data.Image.IsValid = false;
                            data.Image.Tag = new HclOwnerDrawingInfo(OnGetGroupIndex(listWidget.Id), data, 0, widget);
                            ReOwnerDrawItem(data.Image.Tag as HclOwnerDrawingInfo);
                        }
                    }
                }
            }

            listWidget.SelectedIndex = OnGetSelectedIndex(listWidget.Id);
        }

        protected virtual void OnCheckItemCount(Talretec.Controls.Widgets.List list)
        {
        }

        protected virtual void OnInitList(Talretec.Controls.Widgets.List list)
        {
            // -1 leaves no item selected.
            list.SelectedIndex = -1;
        }
    }
}
