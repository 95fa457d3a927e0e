/*
 * Wraps a WPF WebBrowser that is created on the first GetNativeImpl call. Dispose frees it only
 * once, and only when it was created.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A plain web browser control placed by the UX XML.
    /// </summary>
    public class WebBrowserCtrl : Widget
    {
        private WebBrowser impl;
        private bool disposed;

        public WebBrowserCtrl(Engine engine)
            : base(engine)
        {
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new WebBrowser();
            }
            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the browser is never freed twice.
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.impl.Dispose();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
