/*
 * The popup creates its control in the constructor, makes it the Child, and subscribes right away,
 * so forwarding works from construction on. Forwarded events keep the original sender, which is
 * the control's template presenter, along with the original arguments. Dispose unsubscribes,
 * detaches the control from the popup and then disposes it; after that, InfoCtrl is null.
 */
using System;
using System.Windows.Controls.Primitives;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Popup holding one LanneliaLastWorkingInfoCtrl. It passes the control's click and cursor
    /// events on to its own subscribers.
    /// </summary>
    public class LanneliaLastWorkingInfoPopup : Popup, IDisposable
    {
        /// <summary>
        /// Set in the constructor and cleared to null by Dispose.
        /// </summary>
        public LanneliaLastWorkingInfoCtrl InfoCtrl;

        #region 改变当前页面的事件

        /// <summary>
        /// 单击改变窗口事件
        /// </summary>
        public event EventHandler ChangePage;

        #endregion

        #region 改变鼠标样式的事件
        /// <summary>
        /// A separate delegate type with the same signature as the control's, so the control's
        /// events cannot be wired straight through; the two forwarding handlers bridge them.
        /// </summary>
        public delegate void ChangeCursorHandler(object sender, LanneliaChangeCursorEventArgs e);

        public event ChangeCursorHandler ChangeCursor;
        #endregion
        public LanneliaLastWorkingInfoPopup()
        {
            InfoCtrl = new LanneliaLastWorkingInfoCtrl();
            this.Child = InfoCtrl;
            RegisterEvent();
        }

        #region IDispose

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Order matters: UnregisterEvent dereferences InfoCtrl, so it must run while InfoCtrl is
        /// still set, and the control is detached as Child before it is disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                this.Child = null;
                if (InfoCtrl != null)
                {
                    InfoCtrl.Dispose();
                    InfoCtrl = null;
                }
            }

            disposed = true;
        }

        #endregion

        private void InfoCtrl_ClickChangePage(object sender, EventArgs e)
        {
            // If the popup has no subscribers, the click is dropped.
            if (ChangePage != null)
            {
                ChangePage(sender, e);
            }
        }

        private void InfoCtrl_EnterChangeCursor(object sender, LanneliaChangeCursorEventArgs e)
        {
            if (ChangeCursor != null)
            {
                ChangeCursor(sender, e);
            }
        }

        private void RegisterEvent()
        {
            InfoCtrl.ClickChangePage += InfoCtrl_ClickChangePage;
            InfoCtrl.EnterChangeCursor += InfoCtrl_EnterChangeCursor;
        }

        private void UnregisterEvent()
        {
            InfoCtrl.ClickChangePage -= InfoCtrl_ClickChangePage;
            InfoCtrl.EnterChangeCursor -= InfoCtrl_EnterChangeCursor;
        }
    }
}
