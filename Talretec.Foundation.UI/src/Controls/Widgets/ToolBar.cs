using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A floating or docked bar of command widgets. Its children are loaded from the stored UX XML the first time it is shown.
    /// </summary>
    public class ToolBar : WidgetBar, IVisibilityObject
    {
        public ToolBar(Engine engine)
            : base(engine, ContainerType.ToolBar)
        {
        }

        /// <summary>
        /// Shown or hidden from the toolbar and toolbox lists.
        /// </summary>
        public AttrType.Visibility VisibilityStatus
        {
            // Reads and writes the inherited Visibility value directly, with no other side effect.
            get { return this.Visibility; }
            set { this.Visibility = value; }
        }
    }
}
