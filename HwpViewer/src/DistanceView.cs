/*
 * Hosts a native HWP view inside a Talretec widget by delegating almost everything to an
 * HwpDistanceViewHost. The host is created on the first GetNativeImpl call and receives this
 * widget, so it can read ViewSiteCli, IsMasterPage and IsNeedUpdate. Scroll commands, reparenting,
 * layout updates and handle queries all go through to that host. Dispose destroys the host and
 * drops the frame reference.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwpEngineWrapper;
using System.Windows;
using System;
using BriraTor;

namespace Hwp
{
    public sealed class DistanceView : Widget
    {
        #region Properties
        private HwpFrame Frame { get; set; }

        public IHwpViewSiteCli ViewSiteCli { get; set; }

        public bool IsMasterPage { get; set; }

        /// <summary>
        /// The host checks this flag on every WPF rendering pass; when it is true, the host
        /// repaints and repositions the native view and then sets the flag back to false.
        /// </summary>
        public bool IsNeedUpdate { get; set; }

        public HwpViewProxy ViewProxy
        {
            get { return hwndHost.ViewProxy; }
        }

        #endregion

        #region Fields
        private HwpDistanceViewHost hwndHost;

        private bool disposed;
        #endregion

        #region Constructors
        public DistanceView(HwpFrame frame, IHwpViewSiteCli viewSiteCli, bool isMasterPage = false)
            : base(HwpApp.ControlEngine)
        {
            Width = -2;
            Height = -2;
            ViewSiteCli = viewSiteCli;
            IsMasterPage = isMasterPage;
            IsNeedUpdate = false;

            this.Frame = frame;
            this.hwndHost.Frame = Frame;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The host sends the command and position to its view proxy as a vertical-bar scroll;
        /// OnHScroll does the same for the horizontal bar.
        /// </summary>
        public void OnVScroll(int command, int pos)
        {
            hwndHost.OnVScroll(command, pos);
        }

        public void OnHScroll(int command, int pos)
        {
            hwndHost.OnHScroll(command, pos);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Managed disposal destroys the host
        /// before the base class runs, so GetViewHandle returns IntPtr.Zero and SetParent does
        /// nothing afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                DestoryDistanceViewHost();
                Frame = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }
        #region Override

        /// <summary>
        /// Only the exact id "IDC_DistanceView" returns this widget; any other id returns null, and
        /// children are not searched whatever descendant says.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            if (id == "IDC_DistanceView")
            {
                return this;
            }

            return null;
        }

        public override void Update(int flag)
        {
        }

        /// <summary>
        /// The host is built on the first call and the same instance is returned on later calls
        /// until Dispose clears it.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            if (hwndHost == null)
            {
                hwndHost = new HwpDistanceViewHost(this);
            }

            return hwndHost;
        }
        #endregion

        private void DestoryDistanceViewHost()
        {
            if (hwndHost != null)
            {
                hwndHost.Dispose();
                hwndHost = null;
            }
        }

        /// <summary>
        /// Does nothing until GetNativeImpl has created the host.
        /// </summary>
        public void SetParent(IntPtr hwnd)
        {
            if (hwndHost != null)
            {
                hwndHost.SetParentHandle(hwnd);
            }
        }

        /// <summary>
        /// No null check here, so this must only be called after GetNativeImpl and before Dispose.
        /// </summary>
        public void UpdateLayout()
        {
            hwndHost.UpdateLayout();
        }

        /// <summary>
        /// Returns IntPtr.Zero while no host exists, either before GetNativeImpl or after Dispose.
        /// </summary>
        public IntPtr GetViewHandle()
        {
            if (hwndHost != null)
            {
                return this.hwndHost.Handle;
            }

            return IntPtr.Zero;
        }
        #endregion
    }
}
