using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The element an OwnerDrawWidget draws on: its rendering is the widget's painting.
    /// </summary>
    public sealed class OwnerDrawWidgetImpl : FrameworkElement
    {
        private readonly OwnerDrawWidget owner;

        public OwnerDrawWidgetImpl(OwnerDrawWidget owner)
        {
            this.owner = owner;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            this.owner.Paint(drawingContext);
        }
    }
}
