/*
 * Shows the pages of a presentation as a thumbnail strip with dragging turned off, and turns a
 * click on a thumbnail into a page-change action sent to the site. The constructor creates the
 * thumbnail control and a view proxy over the presenter proxy, then initialises that proxy's
 * native view. It also builds an HslUpdateThumbnail that renders through the proxy on the
 * control's dispatcher. When the control reports it has loaded, the item list is rebuilt from the
 * proxy's pages and the visible items are queued for rendering. Outside callers use ChangePage to
 * follow the current page and UpdateThumbnailSize to redraw after a size change, and Dispose
 * releases the updater, the control and the proxy once.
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
    /// 프리젠터 슬라이드 뷰
    /// </summary>
    internal class HslPresenterThumbnailView : IHslThumbnailViewCtrlSite, IHslUpdateThumbnail, IDisposable
    {
        #region [Public] =====================================================
        /// <summary>
        /// 프리젠터 슬라이드 UI
        /// </summary>
        public HslThumbnailViewCtrl View
        {
            get;
            private set;
        }

        /// <summary>
        /// 뷰의 종류
        /// </summary>
        /// <remarks>프리젠터 : Viewer<br/>슬라이드쇼 프리뷰 : Preview</remarks>
        public int ViewStyle
        {
            get;
            private set;
        }
        #endregion

        #region [Private Variable] ===================================================
        /// <summary>
        /// Set by the first Dispose so that later calls do nothing.
        /// </summary>
        bool disposed = false;
        #endregion

        #region [Private Property] ===================================================
        /// <summary>
        /// 프리젠터 뷰 프록시
        /// </summary>
        HslPresenterThumbnailViewProxy ViewProxy 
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
        IHslPresenterThumbnailView Site
        {
            get;
            set;
        }
        #endregion


        #region [Constructor/Destructor] ==============================================
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="presenterProxy">프리젠터 프록시</param>
        /// <param name="viewStyle">뷰의 종류</param>
        /// <param name="site">UI</param>
        public HslPresenterThumbnailView( HslPresenterProxy presenterProxy, int viewStyle, IHslPresenterThumbnailView site)
        {
            ViewStyle = viewStyle;
            Site = site;
            // View must exist before the updater is built, because the updater takes its
            // Dispatcher.
            View = new HslThumbnailViewCtrl(HslApp.Instance.IsViewer);
            View.ThumbnailItemStyle = HslThumbnailViewCtrl.ItemStyle.Normal;

            View.IsEnableDrag = false;

            // This object is the control's site, so the IHslThumbnailViewCtrlSite members below
            // answer the control's queries.
            View.ViewSite = this;
            View.ViewLoadedEvent += View_ViewLoadedEvent;
            View.ExecuteAddSelectPage += View_ExecuteAddSelectPage;
            
            ViewProxy = new HslPresenterThumbnailViewProxy(presenterProxy, viewStyle);
            // The native view is initialised before the updater is built on top of this proxy.
            ViewProxy.InitNativeView();

            UpdateThumbnail = new HslUpdateThumbnail(View.Dispatcher, ViewProxy);
            UpdateThumbnail.IsDirect = true;
            // Links the updater back to this object through IHslUpdateThumbnail.
            UpdateThumbnail.UpdateThumbnailSite = this;
        }

        #endregion

        #region [Method] ==============================================================

        #region [].IHslThumbnailViewSite Member
        /// <summary>
        /// No tooltip is offered for any page.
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
        /// Returns a fixed -1 on every call, because this view keeps no working page or section of
        /// its own.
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
        /// Re-queues whatever items are visible at the moment of the call.
        /// </summary>
        public void NotifyUpdateThumbnail()
        {
            UpdateVisibleThumbnail();
        }

        public System.Windows.Size GetItemSize(int pageIndex)
        {
            // After Dispose, View is null and an empty Size (0 x 0) is returned.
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

            // UpdateThumbnail is released before the control and proxy it was built from. Each
            // reference is set to null so that the deferred dispatcher callbacks and handlers,
            // which test for null, return early.
            if (disposing)
            {
                Site = null;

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

                if (ViewProxy != null)
                {
                    ViewProxy.Dispose();
                    ViewProxy = null;
                }
            }

            disposed = true;
        }

        #endregion


        private void View_ViewLoadedEvent(object sender, RoutedEventArgs e)
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            // The event lock stays on while the list is cleared and refilled.
            View.IsEventLock = true;

            View.Clear(false);

            float pageSizeRatio = ViewProxy.GetPageSizeRatio();
            int orgPageCount = ViewProxy.GetPageCount();

            // Numbers are 1-based and follow the proxy's page index. With 5 pages, PageNumber runs
            // from 1 to 5 and TotalPageNumber is 5. A page with an empty GUID gets no item, but
            // its number is still used, so the items read 1, 3, 4, 5 when the second page has
            // none.
            int pageNumberBase = 1;
            for (int iorgPage = 0; iorgPage < orgPageCount; iorgPage++)
            {
                string pageGUID = ViewProxy.GetPageGUID(iorgPage);
                if (!String.IsNullOrEmpty(pageGUID))
                {
                    HslThumbnailViewCtrlItem item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, pageGUID, 0, false, false, HslThumbnailItemBase.ItemStyle.Normal);
                    item.PageAspectRatio = pageSizeRatio;
                    item.ViewZoom = View.ZoomModel.Zoom;
                    item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;    
                    item.IsUseZoom = false;
                    item.IsDirty = true;
                    item.PageNumber = pageNumberBase + iorgPage;
                    item.TotalPageNumber = pageNumberBase + (orgPageCount-1);
                    item.IsBaseWidth = false;   

                    // A cached image, when the updater already holds one for this page, gives the
                    // item a picture at once, and the item is still marked dirty for rendering.
                    var pageCacheImage = UpdateThumbnail.GetPageCacheImage(iorgPage);
                    if(pageCacheImage != null)
                    {
                        item.PageImageFront = pageCacheImage;
                    }

                    UpdateThumbnail.UpdateData(item);
                    View.AddItem(item);
                }
            }

            // Background priority is lower than layout and render in WPF, so the visible items are
            // collected after the new items have been laid out.
            View.Dispatcher.BeginInvoke(new Action(() => 
            {
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Background);

            View.IsEventLock = false;
        }

        private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs e)
        {
            if (ViewProxy == null)
            {
                return;
            }

            if (Site == null)
            {
                return;
            }

            // The index comes from the proxy's lookup of the clicked page's GUID. Unlike the
            // preview view, a click on the current page still sends the action.
            int targetPageIndex = ViewProxy.GetPageIndex(e.PageGuid);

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
            // callback rechecks View and ViewProxy because Dispose may run before it does.
            SetSelectPage();
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View != null && ViewProxy != null)
                {
                    var currentPageIndex = ViewProxy.GetCurrentPageIndex();
                    // When the proxy reports -1 there is no current page, and the scroll position
                    // is left as it is.
                    if (currentPageIndex != -1)
                    {
                        View.ResetScrollPos(currentPageIndex, false, true);
                    }
                }
            }), DispatcherPriority.Render);
        }

        /// <summary>
        /// 섬네일 크기 변경
        /// </summary>
        public void UpdateThumbnailSize()
        {
            // Every item is marked dirty, but only the visible ones are queued here, so items off
            // screen stay dirty and are not queued by this call.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View != null)
                {
                    var itemCount = View.GetCount();
                    for (var i = 0; i < itemCount; ++i)
                    {
                        var item = View.GetItemAt(i);
                        if (item != null)
                        {
                            item.IsDirty = true;
                        }
                    }
                    UpdateVisibleThumbnail();
                }
            }), DispatcherPriority.Background);
        }
        #endregion

        #region [Private Method] ======================================================
        /// <summary>
        /// 슬라이드 선택 설정
        /// </summary>
        private void SetSelectPage()
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            View.IsEventLock = true;

            // The selection is rebuilt to hold only the current page, or left empty when the proxy
            // reports -1.
            View.SelectedItems.Clear();
            var currentPageIndex = ViewProxy.GetCurrentPageIndex();
            if(currentPageIndex != -1)
            {
                View.SetSelectedItemsIndex(new int[] { currentPageIndex });
            }

            View.IsEventLock = false;
        }

        void UpdateVisibleThumbnail()
        {
            if (UpdateThumbnail == null || View == null)
            {
                return;
            }

            // Only the items the control reports as visible are handed to the updater.
            UpdateThumbnail.AddItems(View.GetVisibleItems());
        }
        
        #endregion

        #endregion
    }
}
