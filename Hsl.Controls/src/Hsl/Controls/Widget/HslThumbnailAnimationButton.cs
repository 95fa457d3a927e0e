/*
 * Button that, when clicked, passes the data object of the thumbnail item it belongs to into
 * OnClickAnimationIcon on the enclosing thumbnail control. The constructor subscribes to Loaded
 * and Unloaded. Loaded attaches the Click handler and Unloaded detaches it, so clicks are handled
 * only while the button is in a loaded tree. The handler first looks for a list-style
 * HslThumbnailViewCtrl ancestor and falls back to a tree-style HslThumbnailTreeViewCtrl. The item
 * container and the way its data is read differ between the two cases. Dispose removes the Loaded
 * and Unloaded subscriptions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;
using System.Windows.Media;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// ViewCtrl에서 Animation 버튼입니다.
    /// </summary>
    public class HslThumbnailAnimationButton : Button, IDisposable
    {
        #region 멤버 변수

        /// <summary>
        /// 해제됨
        /// </summary>
        private bool disposed;
        #endregion
        #region 생성자

        public HslThumbnailAnimationButton()
            : base()
        {
            // Only the Loaded and Unloaded handlers are attached here. Click is attached later, on
            // load.
            RegisterEvent();
        }
        #endregion

        #region 해제 함수 정의

        /// <summary>
        /// Border와 관련된 자원을 해제한다.
        /// </summary>
        public void Dispose()
        {
            // Dispose is always called with disposing set to true, so the handlers are removed.
            Dispose(true);
        }

        /// <summary>
        /// Border와 관련된 자원을 해제한다.
        /// </summary>
        /// <param name="disposing">해제될 여부</param>
        private void Dispose(bool disposing)
        {
            // The disposed flag makes any later Dispose call a no-op.
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
            }

            // 해제됨.
            disposed = true;
        }
        #endregion

        #region Event 및 Function Delegate 핸들러 및 메소드 정의

        /// <summary>
        /// Animation버튼이 Loaded되었을 때
        /// </summary>
        private void HslAnimationButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Each Unloaded removes one Click subscription added here.
            this.Click += HslAnimationButton_Click;
        }

        /// <summary>
        /// Animation버튼이 Unloaded될 때
        /// </summary>
        private void HslThumbnailAnimationButton_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Click -= HslAnimationButton_Click;
        }

        /// <summary>
        /// Animation Button이 Click될 때
        /// </summary>
        private void HslAnimationButton_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Visual because it is the starting point of the item-container
            // search below.
            Visual visual = sender as Visual;

            if (null == visual)
                return;

            // The list-style control is tried first. The tree-style control is searched only when
            // no list-style handler is found.
            IHslThumbnailEventHandler handler = HslSearchControl.GetParent(this, typeof(HslThumbnailViewCtrl), true) as IHslThumbnailEventHandler;

            if (null != handler)
            {
                // In the list view, the clicked item is the nearest HslThumbnailListBoxItem above
                // the sender. If there is none, nothing happens.
                HslThumbnailListBoxItem item = HslSearchControl.GetParent(visual, typeof(HslThumbnailListBoxItem), true) as HslThumbnailListBoxItem;

                if (null == item)
                    return;

                // In the list view, the data object is the container's Content.
                HslThumbnailItemBase dataObj = item.Content as HslThumbnailItemBase;

                if (null != dataObj)
                {
                    handler.OnClickAnimationIcon(dataObj);
                }
            }
            else
            {
                // Fallback: an enclosing tree-style control acting as the handler.
                handler = HslSearchControl.GetParent(this, typeof(HslThumbnailTreeViewCtrl), true) as IHslThumbnailEventHandler;

                if (null != handler)
                {
                    // In the tree view, the container is the nearest HslThumbnailTreeViewItem
                    // above the sender.
                    HslThumbnailTreeViewItem item = HslSearchControl.GetParent(visual, typeof(HslThumbnailTreeViewItem), true) as HslThumbnailTreeViewItem;

                    if (null == item)
                        return;

                    // In the tree view, the data object is the container's DataContext rather than
                    // its Content.
                    HslThumbnailItemBase dataObj = item.DataContext as HslThumbnailItemBase;

                    if (null != dataObj)
                    {
                        handler.OnClickAnimationIcon(dataObj);
                    }
                }
            }
        }
        #endregion

        #region Event 및 Function Delegate 핸들러 및 메소드 정의
        /// <summary>
        /// Event를 등록한다
        /// </summary>
        private void RegisterEvent()
        {
            // Loaded and Unloaded are subscribed once, in the constructor, and removed only by
            // Dispose.
            this.Loaded += HslAnimationButton_Loaded;
            this.Unloaded += HslThumbnailAnimationButton_Unloaded;
        }

        /// <summary>
        /// Event 등록을 해제한다 
        /// </summary>
        private void UnregisterEvent()
        {
            this.Loaded -= HslAnimationButton_Loaded;
            this.Unloaded -= HslThumbnailAnimationButton_Unloaded;
        }
        #endregion
    }

}
