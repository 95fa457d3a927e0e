/*
 * Fills and refreshes a List widget whose item images are drawn by the frame. On an update that
 * finds the list empty, it creates one placeholder item per OnGetItemCount. Each has a null image
 * tagged with drawing info and hooked to Image_RequestSource, so the real bitmap is drawn only
 * when requested. On later updates it asks the frame which items need redrawing, resets their
 * cached owner draw, and then replaces or invalidates their images. Selection is set last from
 * OnGetSelectedIndex.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using static Hsl.Define.HslDef;
using static Hsl.Updater.HslUpdater;

namespace Hsl.Updater
{
    internal abstract class HslListOwnerDrawUpdater : HslOwnerDrawUpdater
    {
        /// <summary>
        /// Subclasses supply the item count, group index and selected index, each looked up by the
        /// list's Id.
        /// </summary>
        protected abstract int OnGetItemCount(string id);

        protected abstract int OnGetGroupIndex(string id);

        protected abstract int OnGetSelectedIndex(string id);

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            var list = widget as List;
            if (list == null)
            {
                return;
            }

            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            // 리스트의 인터페이스 변경이 발생하면, 이부분에서 콘트롤 처리를 변경해야 합니다. native는 OnUpdateTheme()이 List floatbar에서 동작하지 않습니다.
            OnCheckItemCount(list);

            // OnCheckItemCount runs just before this test. A hook that leaves the list empty
            // therefore sends it down the full rebuild path.
            if (list.Count == 0)
            {
                // The default OnInitList clears the selection before any items exist.
                OnInitList(list);

                int itemCount = OnGetItemCount(list.Id);

                for (int i = 0; i < itemCount; ++i)
                {
                    var data = new Data();
                    // The placeholder uses the logical ImageWidth and ImageHeight. Its tag carries
                    // group, data item, hash 0 and owner widget, which Image_RequestSource needs
                    // to draw it later.
                    data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                    data.Image.Tag = new HslOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, 0, widget);

                    data.Image.RequestSource += Image_RequestSource;
                    list.Add(data);
                }
            }
            else
            {
                // itemIndex tracks the item's position in ItemsSource and is advanced on every
                // path through the loop.
                var itemIndex = 0;
                // Indexes needing a redraw are gathered in this pass and handled in the second
                // loop, which reads the items back through ItemsSource.GetAt.
                var _ResetWorkspaceList = new ArrayList();

                foreach (Data data in list.ItemsSource)
                {
                    var actionId = OnGetActionId();
                    var groupIndex = OnGetGroupIndex(list.Id);
                    var imageWidth = ImageWidth;
                    var imageHeight = ImageHeight;

                    // With ApplyDPI the frame is asked with pixel sizes, matching the sizes
                    // OnGetDrawItem requests the bitmap at.
                    if (ApplyDPI)
                    {
                        imageWidth = (int)CoordinateUtil.DipToPixel(ImageWidth, true);
                        imageHeight = (int)CoordinateUtil.DipToPixel(ImageHeight, false);
                    }

                    // An item is skipped only when the frame reports no reset is needed and its
                    // image exists and is valid. Otherwise it falls through to be reset.
                    if (hslFrame.IsResetOwnerDraw(actionId, groupIndex, itemIndex, imageWidth, imageHeight) == false)
                    {
                        if (data.Image != null && data.Image.IsValid == true)
                        {
                            ++itemIndex;
                            continue;
                        }
                    }

                    _ResetWorkspaceList.Add(itemIndex);

                    // The cached owner draw for this item is reset, passing the logical ImageWidth
                    // and ImageHeight and a fresh drawing info with no data item attached.
                    HslApp.ControlEngine.ImageManager.ResetOwnerDraw(actionId, groupIndex, itemIndex, list.ItemsSource.GetAt(itemIndex),
                        new HslOwnerDrawingInfo(groupIndex, null, 0, widget), ImageWidth, ImageHeight, Image_RequestSource);

                    ++itemIndex;

                    // A still-pending draw for the old image is cleared. ReOwnerDrawItem skips
                    // images that have an operation set, so this clearing lets a new draw be
                    // queued.
                    if (data.Image != null && data.Image.DispatcherOperation != null && data.Image.DispatcherOperation.Status == DispatcherOperationStatus.Pending)
                    {
                        Image.ResetDispatcherOperation(data.Image);
                    }
                }

                foreach (var index in _ResetWorkspaceList)
                {
                    var data = list.ItemsSource.GetAt((int)index);
                    if (data == null)
                    {
                        continue;
                    }

                    // IsOwnerDrawItemClear (true by default) chooses the path. True, or a missing
                    // image, gets a fresh null image that draws when requested. False keeps the
                    // existing image, marks it invalid and queues its redraw immediately.
                    if (IsOwnerDrawItemClear() || data.Image == null)
                    {
                        data.Image = Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);
                        data.Image.Tag = new HslOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, 0, widget);
                        data.Image.RequestSource += Image_RequestSource;
                    }
                    else
                    {
                        data.Image.IsValid = false;
                        data.Image.Tag = new HslOwnerDrawingInfo(OnGetGroupIndex(list.Id), data, 0, widget);
                        ReOwnerDrawItem(data.Image.Tag as HslOwnerDrawingInfo);
                    }
                }
            }

            // Applied after items are created or refreshed, on both branches.
            list.SelectedIndex = OnGetSelectedIndex(list.Id);
        }

        protected virtual void OnCheckItemCount(List list)
        {
        }

        /// <summary>
        /// Default initialisation only clears the selection; overrides replace this behaviour.
        /// </summary>
        protected virtual void OnInitList(List list)
        {
            list.SelectedIndex = -1;
        }
    }
}
