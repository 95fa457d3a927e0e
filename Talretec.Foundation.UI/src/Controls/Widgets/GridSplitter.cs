using System.Windows;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A bar in a Grid that the user drags to resize the rows or columns around it.
    /// </summary>
    public class GridSplitter : Widget
    {
        private System.Windows.Controls.GridSplitter impl;

        public GridSplitter(Engine engine)
            : base(engine)
        {
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.GridSplitter()
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                    ResizeBehavior = System.Windows.Controls.GridResizeBehavior.PreviousAndNext,
                    MinWidth = 4,
                    MinHeight = 4,
                };
            }
            return this.impl;
        }
    }
}
