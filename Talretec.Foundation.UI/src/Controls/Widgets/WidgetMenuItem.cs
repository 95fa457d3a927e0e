using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A menu line that shows another widget (a combo, a list...) so it can sit in a menu.
    /// </summary>
    public class WidgetMenuItem : MenuItemBase
    {
        private Widget widget;
        private bool disposed;

        public WidgetMenuItem(Engine engine, Widget widget)
            : base(engine)
        {
            this.Widget = widget;
        }

        /// <summary>
        /// The widget shown.
        /// </summary>
        public Widget Widget
        {
            get { return this.widget; }
            set
            {
                this.widget = value;
                if (value != null)
                {
                    value.Parent = this;
                    this.Id = value.Id;
                }
                GetImpl().Header = value != null ? value.GetNativeImpl() : null;
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.widget == null) return base.Find(id, descendant);
            if (this.widget.Id == id) return this.widget;
            return this.widget.Find(id, descendant) ?? base.Find(id, descendant);
        }

        /// <summary>
        /// The shown widget updates itself; the line has no updater of its own.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.widget != null)
            {
                this.widget.Update(flag);
            }
        }

        protected override MenuItemBaseImpl CreateImpl()
        {
            return new WidgetMenuItemImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.widget != null)
            {
                GetImpl().Header = null;
                this.widget.Dispose();
                this.widget = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
