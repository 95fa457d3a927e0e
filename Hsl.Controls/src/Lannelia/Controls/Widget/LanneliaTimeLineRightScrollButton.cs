/*
 * Wraps a toggle button that scrolls the time line to the right so the widget framework can host
 * it. The native button is made lazily by GetImpl on the first GetNativeImpl or DoMnemonic call
 * and is owned here: Dispose disposes it, clears the reference, then lets the base class clean up.
 * Update calls reach the framework's updater only while the widget is shown.
 */
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Framework widget wrapper whose native element is a lazily created
    /// LanneliaTimeLineRightScrollButtonImpl.
    /// </summary>
    public class LanneliaTimeLineRightScrollButton : Talretec.Controls.Widgets.Widget
    {
        private LanneliaTimeLineRightScrollButtonImpl m_Impl;
        private bool disposed;

        public override bool IsEventLock { get; set; }

        public LanneliaTimeLineRightScrollButton(Engine engine) : base(engine) { }

        #region IDISPOSABLE MEMBERS
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the button and the base are each cleaned up
            // once.
            if (this.disposed) return;

            if (disposing)
            {
                if (null != m_Impl)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
        #endregion

        #region IVIEW MEMBERS
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            // Always null; this widget has no children to find by id.
            return null;
        }

        public override void Update(int flag)
        {
            // An update for a widget that is not shown is dropped, not kept for later.
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
            {
                return;
            }

            if (null == this.Updater)
            {
                return;
            }

            this.Updater.Update(this, flag);
        }
        #endregion
        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public override IMnemonicContainer DoMnemonic()
        {
            // GetImpl creates the button if needed, so a mnemonic works even before the native
            // element was requested.
            this.GetImpl().Focus();
            return base.DoMnemonic();
        }

        private LanneliaTimeLineRightScrollButtonImpl GetImpl()
        {
            if (null == m_Impl)
            {
                m_Impl = new LanneliaTimeLineRightScrollButtonImpl();
            }

            return m_Impl;
        }
    }
}
