using System;
using System.Windows;
using Talretec.Util;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A browser that shows an advertisement page in a panel of a start screen.
    /// </summary>
    public class WebViewAD : WebView
    {
        private TalretecWebBrowserProxy proxy;
        private bool disposed;

        private WebViewAD(Engine engine, TalretecWebBrowserProxy proxy)
            : base(engine, proxy)
        {
            this.proxy = proxy;
        }

        /// <summary>
        /// Creates the browser in the window, loads the url and places it in the panel.
        /// Returns null when the browser library cannot be loaded or there is no url.
        /// </summary>
        public static WebViewAD Create(Engine engine, string id, Panels.Linear panel, double width, double height, string url, IntPtr windowHandle)
        {
            if (string.IsNullOrEmpty(url) || windowHandle == IntPtr.Zero)
            {
                return null;
            }

            TalretecWebBrowserUtil.Init();
            TalretecWebBrowserProxy proxy = new TalretecWebBrowserProxy();
            if (proxy.IsLoaded() == false)
            {
                proxy.Dispose();
                return null;
            }

            proxy.createBrowser(proxy.browserObj, windowHandle, TalretecWebBrowserProxy.ToRECT(new Rect(0, 0, width, height)), url);
            proxy.setDefaultContextMenuDisabled(proxy.browserObj, true);

            WebViewAD view = new WebViewAD(engine, proxy);
            view.Id = id;
            view.Init();
            view.Width = width;
            view.Height = height;
            panel.Add(view);
            return view;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.proxy != null)
            {
                if (this.proxy.isValidBrowser(this.proxy.browserObj))
                {
                    this.proxy.destroyBrowser(this.proxy.browserObj);
                }
                this.proxy.Delete();
                this.proxy.Dispose();
                this.proxy = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
