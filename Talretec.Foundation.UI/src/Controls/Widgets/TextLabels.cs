using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A read-only area of text lines (a log or a message list) that can follow its last line.
    /// </summary>
    public class TextLabels : Widget
    {
        private ScrollViewer impl;
        private StackPanel partLines;
        private bool autoScroll;

        public TextLabels(Engine engine)
            : base(engine)
        {
        }

        public double? DefaultWidth
        {
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        /// <summary>
        /// From now on the area scrolls to each line added.
        /// </summary>
        public void AutoScroll()
        {
            this.autoScroll = true;
            GetImpl().ScrollToEnd();
        }


        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private ScrollViewer GetImpl()
        {
            if (this.impl == null)
            {
                this.partLines = new StackPanel();
                this.impl = new ScrollViewer() { Content = this.partLines, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            }
            return this.impl;
        }
    }
}
