using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using Talretec.Util;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Keeps the place of a browser window in the layout. The browser is a native child window
    /// of the frame; whenever the place moves, resizes or shows/hides, the browser window follows.
    /// </summary>
    public class WebView : Widget
    {
        private readonly TalretecWebBrowserProxy browserProxy;
        private System.Windows.Controls.Border impl;
        private Rect lastRect = Rect.Empty;
        private bool disposed;

        public WebView(Engine engine, TalretecWebBrowserProxy browserProxy)
            : base(engine)
        {
            this.browserProxy = browserProxy;
        }

        /// <summary>
        /// Creates the place holder of a loaded browser.
        /// </summary>
        public static WebView Create(Engine engine, string id, TalretecWebBrowserProxy browserProxy)
        {
            WebView webView = new WebView(engine, browserProxy);
            webView.Id = id;
            webView.Init();
            webView.Width = Foundation.Interface.AttrType.s_Fill;
            webView.Height = Foundation.Interface.AttrType.s_Fill;
            return webView;
        }

        /// <summary>
        /// Set to move the browser window on the next layout pass even if the place did not change
        /// (after a DPI change or a move of a floating window).
        /// </summary>
        public bool IsNeedUpdate { get; set; }

        public void HideWindow()
        {
            if (IsBrowserReady())
            {
                this.browserProxy.hideBrowser(this.browserProxy.browserObj);
            }
            this.lastRect = Rect.Empty;
        }

        /// <summary>
        /// Moves the browser window under another native parent window.
        /// </summary>
        public void SetParent(IntPtr parentHandle)
        {
            if (IsBrowserReady())
            {
                SetParent(this.browserProxy.getBrowserHandle(this.browserProxy.browserObj), parentHandle);
                this.IsNeedUpdate = true;
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.Border() { Background = Brushes.Transparent };
                this.impl.LayoutUpdated += impl_LayoutUpdated;
                this.impl.IsVisibleChanged += impl_IsVisibleChanged;
            }
            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.impl.LayoutUpdated -= impl_LayoutUpdated;
                this.impl.IsVisibleChanged -= impl_IsVisibleChanged;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private bool IsBrowserReady()
        {
            return this.browserProxy != null && this.browserProxy.IsLoaded() && this.browserProxy.isValidBrowser(this.browserProxy.browserObj);
        }

        private void impl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                this.IsNeedUpdate = true;
                if (IsBrowserReady()) this.browserProxy.unHideBrowser(this.browserProxy.browserObj);
            }
            else
            {
                HideWindow();
            }
        }

        /// <summary>
        /// Places the browser window over the place holder, in device pixels of the parent window.
        /// </summary>
        private void impl_LayoutUpdated(object sender, EventArgs e)
        {
            if (this.impl.IsVisible == false || IsBrowserReady() == false) return;
            PresentationSource source = PresentationSource.FromVisual(this.impl);
            if (source == null || source.RootVisual == null) return;

            Rect rect = this.impl.TransformToAncestor(source.RootVisual).TransformBounds(new Rect(this.impl.RenderSize));
            rect = new Rect(source.CompositionTarget.TransformToDevice.Transform(rect.TopLeft), source.CompositionTarget.TransformToDevice.Transform(rect.BottomRight));
            if (rect == this.lastRect && this.IsNeedUpdate == false) return;

            this.lastRect = rect;
            this.IsNeedUpdate = false;
            this.browserProxy.resizeBrowser(this.browserProxy.browserObj, TalretecWebBrowserProxy.ToRECT(rect));
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
