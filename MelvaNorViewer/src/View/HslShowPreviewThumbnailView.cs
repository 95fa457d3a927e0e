/*
 * Shows the slides of a slide-show preview as a thumbnail strip in the ShowPreview item style, and
 * lets a click on a thumbnail move the show to that slide. The constructor makes this object the
 * control's site and subscribes to the control's loaded and select events through RegisterEvent.
 * It also builds an HslUpdateThumbnail over the preview proxy on the control's dispatcher. On
 * load, items are rebuilt from the proxy's pages, using the page aspect ratio from the marker, and
 * the visible items are queued for rendering. ChangePage and the public SetSelectPage keep the
 * selection on the proxy's current page, and Dispose unsubscribes the events, releases the updater
 * and control, and drops the other references.
 */
using Talretec.Office;
using Hsl.Controls.Widget;
using Hsl.Controls.ViewModel;
using Hsl.Define;
using HslAppModule;

using BriraTor;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Hsl.View
{
    /// <summary>
    /// 슬라이드쇼 프리뷰 슬라이드 뷰
    /// </summary>
    internal class HslShowPreviewThumbnailView : IHslThumbnailViewCtrlSite, IHslUpdateThumbnail, IDisposable
    {
        #region [Public] =====================================================
        /// <summary>
        /// 슬라이드쇼 프리뷰 UI
        /// </summary>
        public HslThumbnailViewCtrl View
        {
            get;
            private set;
        }
        #endregion

        #region [Private Variable] ===================================================
        /// <summary>
        /// Guards Dispose so that it runs only once.
        /// </summary>
        bool disposed = false;
        #endregion

        #region [Private Property] ===================================================
        /// <summary>
        /// 마커 객체
        /// </summary>
        HslMarker Marker 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// 프리뷰 프록시
        /// </summary>
        HslShowPreviewProxy Proxy
        {
            get;
            set;
        }
        #endregion

        #region [Protected Property] ==================================================
        /// <summary>
        /// 슬라이드 썸네일 갱신 클래스
        /// </summary>
        protected HslUpdateThumbnail UpdateThumbnail
        {
            get;
            set;
        }
        #endregion

        #region [Private Property] ===================================================
        /// <summary>
        /// UI
        /// </summary>
        IHslShowPreviewThumbnailView Site
        {
            get;
            set;
        }
        #endregion


        #region [Constructor/Destructor] ==============================================
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="previewProxy">프리뷰 프록시</param>
        /// <param name="marker">마커</param>
        /// <param name="site">UI</param>
        public HslShowPreviewThumbnailView(HslShowPreviewProxy previewProxy, HslMarker marker, IHslShowPreviewThumbnailView site)
        {
            Proxy = previewProxy;
            Marker = marker;            
            Site = site;
            View = new HslThumbnailViewCtrl(HslApp.Instance.IsViewer);
            View.ThumbnailItemStyle = HslThumbnailViewCtrl.ItemStyle.ShowPreview;

            View.IsEnableDrag = false;

            View.ViewSite = this;
            // Must come after View is assigned, because RegisterEvent subscribes on View.
            RegisterEvent();

            // Built after View so it can take View's Dispatcher, and it renders through the
            // preview proxy.
            UpdateThumbnail = new HslUpdateThumbnail(View.Dispatcher, Proxy);
            UpdateThumbnail.IsDirect = true;
            UpdateThumbnail.UpdateThumbnailSite = this;
        }

        #endregion

        #region [Method] ==============================================================

        #region [].IHslThumbnailViewSite Member
        /// <summary>
        /// An empty tooltip is returned for every page.
        /// </summary>
        public string GetTooltip(string pageGUID)
        {
            return String.Empty;
        }

        public void NotifyStartDrag()
        {
        }

        public void NotifyEndDrag()
        {
        }

        public System.Windows.Input.Cursor GetCursor(int type)
        {
            return null;
        }

        public void NotifyUpdateViewLayout()
        {
        }

        /// <summary>
        /// Returns a fixed -1, because the preview tracks no working page or section here.
        /// </summary>
        public int GetWorkingPageIndex()
        {
            return -1;
        }

        public int GetSelectSlideSectionIndex()
        {
            return -1;
        }

        #endregion

        #region [].IHslUpdateThumbnail Member
        /// <summary>
        /// Re-queues the items that are visible at the moment of the call.
        /// </summary>
        public void NotifyUpdateThumbnail()
        {
            UpdateVisibleThumbnail();
        }

        public System.Windows.Size GetItemSize(int pageIndex)
        {
            // After Dispose, View is null and an empty Size is returned.
            if (View == null)
            {
                return default(Size);
            }

            return View.GetItemSize(pageIndex);
        }
        #endregion        

        #region [].IDisposable Member
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // UnregisterEvent dereferences View, so it must run before View is disposed and
                // set to null below.
                UnregisterEvent();

                if (UpdateThumbnail != null)
                {
                    UpdateThumbnail.Dispose();
                    UpdateThumbnail = null;
                }

                if (View != null)
                {
                    View.Dispose();
                    View = null;
                }

                // The marker, site and proxy came in through the constructor and are only dropped
                // here, not disposed.
                Marker = null;
                Site = null;
                Proxy = null;
            }

            disposed = true;
        }

        #endregion

        private void View_ViewLoadedEvent(object sender, RoutedEventArgs e)
        {
            if (View == null || Proxy == null)
            {
                return;
            }

            View.IsEventLock = true;

            View.Clear(false);

            // The aspect ratio comes from the marker, while the page count and GUIDs come from the
            // proxy.
            float pageSizeRatio = Marker.GetPageSizeRatio();
            int orgPageCount = Proxy.GetPageCount();

            // Numbers are 1-based and follow the proxy index. With 4 slides, PageNumber runs from
            // 1 to 4 and TotalPageNumber is 4. A slide with an empty GUID is skipped without
            // renumbering the slides after it.
            int pageNumberBase = 1;
            for (int iorgPage = 0; iorgPage < orgPageCount; iorgPage++)
            {
                string pageGUID = Proxy.GetPageGUID(iorgPage);
                if (!String.IsNullOrEmpty(pageGUID))
                {
                    HslThumbnailViewCtrlItem item = new HslThumbnailViewCtrlItem(
                        HslApp.ControlEngine, pageGUID, 0, false, false,
                        HslThumbnailItemBase.ItemStyle.ShowPreview);
                    item.PageAspectRatio = pageSizeRatio;
                    item.ViewZoom = View.ZoomModel.Zoom;
                    item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
                    item.IsUseZoom = false;
                    item.IsDirty = true;
                    item.PageNumber = pageNumberBase + iorgPage;
                    item.TotalPageNumber = pageNumberBase + (orgPageCount-1);                    

                    // A cached image, if the updater has one, is set as the front image, and the
                    // item stays dirty for rendering.
                    var pageCacheImage = UpdateThumbnail.GetPageCacheImage(iorgPage);
                    if(pageCacheImage != null)
                    {
                        item.PageImageFront = pageCacheImage;
                    }

                    UpdateThumbnail.UpdateData(item);
                    View.AddItem(item);
                }
            }

            // Deferred at Background priority, which is below WPF layout and render, so visibility
            // is measured after the new items are laid out.
            View.Dispatcher.BeginInvoke(new Action(() => 
            {
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Background);

            View.IsEventLock = false;
        }

        private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs e)
        {
            if (Proxy == null)
            {
                return;
            }

            if (Site == null)
            {
                return;
            }

            int targetPageIndex = Proxy.GetPageIndex(e.PageGuid);            
            int activePgaeIndex = Proxy.GetCurrentPageIndex();

            // A click on the slide that is already current sends no action.
            if (targetPageIndex == activePgaeIndex)
            {
                return;
            }

            // The parameter set carries the target index under one item ID and is disposed once
            // ExecuteAction returns.
            TalretecParameterSet moveActiveSet = new TalretecParameterSet(534);
            moveActiveSet.SetUInt(16385, Def.PIT_UI4, targetPageIndex);
            Site.ExecuteAction(HslAID.HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_INDEX, moveActiveSet);

            moveActiveSet.Dispose();
            moveActiveSet = null;
        }

        #region [Public Method] =======================================================
        /// <summary>
        /// 페이지 변경
        /// <param name="pageIndex">페이지</param>
        /// </summary>
        public void ChangePage(int pageIndex)
        {
            // The selection is set at once, while scrolling is deferred at Render priority. The
            // callback rechecks View and Proxy in case Dispose ran first.
            SetSelectPage();
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View != null && Proxy != null)
                {
                    var currentPageIndex = Proxy.GetCurrentPageIndex();
                    // Scrolling is skipped when the proxy reports -1.
                    if (currentPageIndex != -1)
                    {
                        View.ResetScrollPos(currentPageIndex, false, true);
                    }
                }
            }), DispatcherPriority.Render);
        }
        #endregion

        #region [Public Method] =======================================================
        /// <summary>
        /// 슬라이드 선택 설정
        /// </summary>
        public void SetSelectPage()
        {
            if (View == null || Proxy == null)
            {
                return;
            }

            // Only the selection changes here, with no scrolling. It is replaced by the current
            // slide, or left empty when the proxy reports -1.
            View.IsEventLock = true;
            View.SelectedItems.Clear();
            var currentPageIndex = Proxy.GetCurrentPageIndex();
            if (currentPageIndex != -1)
            {
                View.SetSelectedItemsIndex(new int[] { currentPageIndex });
            }
            View.IsEventLock = false;
        }

        #endregion
        #endregion

        #region [Private Method] ======================================================
        private void RegisterEvent()
        {
            // Both handlers are removed again by UnregisterEvent during Dispose.
            View.ViewLoadedEvent += View_ViewLoadedEvent;
            View.ExecuteAddSelectPage += View_ExecuteAddSelectPage;
        }

        private void UnregisterEvent()
        {
            View.ViewLoadedEvent -= View_ViewLoadedEvent;
            View.ExecuteAddSelectPage -= View_ExecuteAddSelectPage;
        }

        private void UpdateVisibleThumbnail()
        {
            if (UpdateThumbnail == null || View == null)
            {
                return;
            }

            // Only the items the control reports as visible are queued for rendering.
            UpdateThumbnail.AddItems(View.GetVisibleItems());
        }
        
        #endregion
    }
}
