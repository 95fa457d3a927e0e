using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// One tab page of the ribbon: a row of command widgets. Its children are loaded from the stored UX XML the first time it is shown.
    /// </summary>
    public class ToolBox : WidgetBar, IVisibilityObject
    {
        public ToolBox(Engine engine)
            : base(engine, ContainerType.ToolBox)
        {
        }

        /// <summary>
        /// Shown or hidden from the toolbar and toolbox lists.
        /// </summary>
        public AttrType.Visibility VisibilityStatus
        {
            get { return this.Visibility; }
            set { this.Visibility = value; }
        }
    }
}
