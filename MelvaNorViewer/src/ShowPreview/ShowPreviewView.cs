/*
 * Runs the slide preview window, acting both as the site of a native preview proxy and as the
 * thumbnail view interface. Create checks the frame and its frame proxy, then CreateNative gets
 * the preview proxy and registers this object as its site. CreateUI then builds a
 * ShowPreviewThumbnail window, puts an HslShowPreviewThumbnailView inside it, hides it and passes
 * its window handle to the proxy. ShowView, SyncPage, SetWindowPos and GetFrameRect act on that
 * window and view, and ExecuteAction forwards thumbnail actions to the frame. Dispose closes the
 * window and then tears down the proxy, the native preview, the window and the view, in that
 * order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using HD = Hsl.Define.HslDef;
using CoordinateUtil = Talretec.Controls.CoordinateUtil;

using HslAppModule;
using Hsl.View;

namespace Hsl.ShowPreview
{
    /// <summary>
    /// 미리보기 관리 클래스
    /// </summary>
    public sealed class ShowPreviewView : IHslShowPreviewSiteCli, IHslShowPreviewThumbnailView, IDisposable
    {
        #region Member variables
        private bool disposed;
        #endregion

        #region Property
        /// <summary>
        /// 미리보기 관리자의 Native 인터페이스 객체
        /// </summary>
        public HslShowPreviewProxy PreviewProxy { get; private set; }
        /// <summary>
        /// 미리보기 창
        /// </summary>
        private ShowPreviewThumbnail ShowPreviewThumbnailContainer { get; set; }
        /// <summary>
        /// 슬라이드 미리보기 컨트롤
        /// </summary>
        private HslShowPreviewThumbnailView ThumbnailView { get { return thumbnailView; } set { thumbnailView = value; } }
        /// <summary>
        /// Backing field for ThumbnailView, read directly by Dispose, SyncPage and Show.
        /// </summary>
        private HslShowPreviewThumbnailView thumbnailView = null;
        /// <summary>
        /// 한쇼 프레임
        /// </summary>
        private HslFrame FrameUI { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="frameUI">프레임</param>
        public ShowPreviewView(HslFrame frameUI)
        {
            // Create does nothing while FrameUI is null.
            this.FrameUI = frameUI;
        }
        #endregion

        #region Member functions

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed == true)
                return;

            // Close runs before the proxy is disposed, and nulling FrameUI makes later
            // ExecuteAction calls return false.
            if (disposing)
            {
                Close();
                if (this.PreviewProxy != null)
                {
                    this.PreviewProxy.Dispose();
                    this.PreviewProxy = null;
                }

                if (this.FrameUI != null)
                {
                    if (this.FrameUI.FrameProxy != null)
                    {
                        this.FrameUI.FrameProxy.DestroyShowPreview();
                    }
                    this.FrameUI = null;
                }

                if (this.ShowPreviewThumbnailContainer != null)
                {
                    this.ShowPreviewThumbnailContainer.Dispose();
                    this.ShowPreviewThumbnailContainer = null;
                }

                if (this.thumbnailView != null)
                {
                    this.thumbnailView.Dispose();
                    this.thumbnailView = null;
                }
            }

            this.disposed = true;
        }
        #endregion

        #region IHslShowPreviewThumbnailView
        /// <summary>
        /// 썸네일 창 띄우기
        /// </summary>
        /// <param name="isShow">창 띄우기/숨기기 여부</param>
        public void ShowView(bool isShow)
        {
            Show(isShow);
        }

        /// <summary>
        /// 썸네일 창 고정 여부 설정
        /// </summary>
        /// <param name="isFixed">창 고정 여부</param>
        public void SetFixed(bool isFixed)
        {
            // Forwards only to the window and does not notify the native proxy, unlike a pin
            // click.
            ShowPreviewThumbnailContainer.SetFixed(isFixed);
        }

        /// <summary>
        /// 현재 페이지로 스크롤
        /// </summary>
        /// <param name="pageIndex"></param>
        public void SyncPage(int pageIndex)
        {
            // Ignored until CreateUI has built the view.
            if (this.thumbnailView != null)
            {
                this.thumbnailView.ChangePage(pageIndex);
            }
        }

        public bool IsShowFrame()
        {
            if (this.ShowPreviewThumbnailContainer != null)
                return this.ShowPreviewThumbnailContainer.IsOpen;

            return false;
        }

        /// <summary>
        /// Converts the window's DIP bounds to pixels, passing true for the horizontal values and
        /// false for the vertical ones; an all-zero rect means there is no window.
        /// </summary>
        public Rect GetFrameRect()
        {
            if (this.ShowPreviewThumbnailContainer != null)
            {
                return new Rect(CoordinateUtil.DipToPixel(this.ShowPreviewThumbnailContainer.Left, true),
                                CoordinateUtil.DipToPixel(this.ShowPreviewThumbnailContainer.Top, false),
                                CoordinateUtil.DipToPixel(this.ShowPreviewThumbnailContainer.Width, true),
                                CoordinateUtil.DipToPixel(this.ShowPreviewThumbnailContainer.Height, false));
            }

            return new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// Inverse of GetFrameRect: pixel inputs are turned into DIPs before they are applied, and
        /// the call is ignored when there is no window.
        /// </summary>
        public void SetWindowPos(int left, int top, int width, int height)
        {
            if (this.ShowPreviewThumbnailContainer != null)
            {
                this.ShowPreviewThumbnailContainer.Left = CoordinateUtil.PixelToDip(left, true);
                this.ShowPreviewThumbnailContainer.Top = CoordinateUtil.PixelToDip(top, false);
                this.ShowPreviewThumbnailContainer.Width = CoordinateUtil.PixelToDip(width, true);
                this.ShowPreviewThumbnailContainer.Height = CoordinateUtil.PixelToDip(height, false);
            }
        }
        #endregion

        #region IHslShowPreviewSiteCli
        /// <summary>
        /// 표시한 썸네일이 선택되었을 때 실행할 동작을 Frame에 송신
        /// </summary>
        /// <param name="actionID">동작의 ID</param>
        /// <param name="set">동작의 수행에 필요한 매개변수 셋</param>
        /// <returns>성공 여부</returns>
        public bool ExecuteAction(int actionID, BriraTor.TalretecParameterSet set)
        {
            // Returns false after Dispose, because FrameUI is null by then.
            if (this.FrameUI == null)
                return false;

            return this.FrameUI.ExecuteSetAction(actionID, set);
        }
        #endregion

        #region Controller functions
        /// <summary>
        /// 프리뷰 창 생성
        /// </summary>
        /// <param name="isRTL">RTL 제어 여부(HP 관련)</param>
        /// <param name="bFixed">바이가 고정되었는지 여부</param>
        public void Create(bool isRTL, bool bFixed)
        {
            // Without a frame proxy no native preview can be created, so neither step runs.
            if (this.FrameUI == null)
                return;

            if (this.FrameUI.FrameProxy == null)
                return;

            // CreateUI uses the proxy that CreateNative stores, so this order is required.
            CreateNative(isRTL);
            CreateUI(bFixed);
        }

        /// <summary>
        /// 창 닫기
        /// </summary>        
        public void Close()
        {
            if (ShowPreviewThumbnailContainer != null)
                ShowPreviewThumbnailContainer.Close();
        }

        /// <summary>
        /// 창 띄우기/숨기기
        /// </summary>
        /// <param name="isShow">프리뷰 창 띄우기/숨기기 여부</param>
        public void Show(bool isShow)
        {
            // Hiding is skipped while the window is fixed, so a pinned window stays visible. For
            // example, with isShow false and IsFixed true nothing on the window changes; otherwise
            // IsOpen and Show or Hide are applied together.
            if (this.ShowPreviewThumbnailContainer != null)
            {
                if (isShow)
                {
                    this.ShowPreviewThumbnailContainer.IsOpen = true;
                    this.ShowPreviewThumbnailContainer.Show();
                }
                else
                {
                    if (this.ShowPreviewThumbnailContainer.IsFixed == false)
                    {
                        this.ShowPreviewThumbnailContainer.IsOpen = false;
                        this.ShowPreviewThumbnailContainer.Hide();
                    }
                }
            }

            // The view selects its page only when the window is shown; hiding leaves the view
            // unchanged.
            if (this.thumbnailView != null)
            {
                if (isShow)
                {
                    this.thumbnailView.SetSelectPage();
                }
            }
        }


        /// <summary>
        /// 미리보기창 고정버튼 클릭
        /// </summary>
        /// <param name="bFixed"></param>
        public void setUIFixedClick(bool bFixed)
        {
            // Called by the window right after its pin flag flips, passing the new state to the
            // native proxy.
            this.PreviewProxy.SetUIFixedClick(bFixed);           
        }
        #endregion

        private void CreateNative(bool isRTL)
        {
            // isRTL is passed unchanged to the frame proxy when the native preview is created.
            this.PreviewProxy = this.FrameUI.FrameProxy.CreateNativeShowPreview(isRTL);
            this.PreviewProxy.SetShowPreviewSite(this);
        }

        private void CreateUI(bool bFixed)
        {
            // Covers the case where CreateNative produced no proxy.
            if (this.PreviewProxy == null)
                return;

            this.ShowPreviewThumbnailContainer = new ShowPreviewThumbnail(this, bFixed);
            this.ShowPreviewThumbnailContainer.Topmost = true;

            // 슬라이드 미리보기 컨트롤
            this.ThumbnailView = new HslShowPreviewThumbnailView(this.PreviewProxy, this.FrameUI.GetMarker(), this);
            this.ShowPreviewThumbnailContainer.SetView(this.ThumbnailView.View);
            // Show(false) never calls Window.Show, so the new window stays unshown; for an unfixed
            // window it also sets IsOpen false and calls Hide.
            Show(false);


            // 미리보기 창 핸들을 얻은 후 Native 쪽에 알림
            // 다른 방식으로 보이거나 숨겨지는 경우(가리키기 기능)가 생기므로 Native에서 제어
            Window window = Window.GetWindow(this.ShowPreviewThumbnailContainer);
            
            if (this.PreviewProxy != null && window != null)
            {
                // EnsureHandle creates the Win32 handle even though the window has not been shown
                // yet, so the native side gets a valid handle straight after creation.
                IntPtr hWnd = new WindowInteropHelper(window).EnsureHandle();
                if (hWnd != IntPtr.Zero)
                {
                    this.PreviewProxy.SetChildPreviewFrame(hWnd);
                }
            }
        }
        #endregion
    }
}
