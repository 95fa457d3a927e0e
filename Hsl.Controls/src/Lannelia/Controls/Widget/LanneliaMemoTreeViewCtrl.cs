/*
 * Widget wrapper whose native element is a LanneliaMemoTreeViewCtrlImpl. The element is created
 * the first time GetNativeImpl is called and reused afterwards. Find always returns null, so no
 * child views can be looked up through this widget.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaMemoTreeViewCtrl :
        Talretec.Controls.Widgets.Widget
    {
        private LanneliaMemoTreeViewCtrlImpl m_Impl;

        public LanneliaMemoTreeViewCtrl(Engine engine)
            : base(engine)
        {
        }

        #region Widget

        /// <summary>
        /// A plain auto-property; nothing in this class reads it.
        /// </summary>
        public override bool IsEventLock
        {
            get;
            set;
        }

        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        #endregion

        private LanneliaMemoTreeViewCtrlImpl GetImpl()
        {
            // Lazy creation means the same tree view instance is returned on every call.
            if (m_Impl == null)
            {
                m_Impl = new LanneliaMemoTreeViewCtrlImpl();
            }
            return m_Impl;
        }
    }
}
