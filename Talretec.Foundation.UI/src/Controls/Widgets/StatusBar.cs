using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// One group of widgets in the frame's status bar. Its children are loaded from the stored UX XML the first time it is shown.
    /// </summary>
    public class StatusBar : WidgetBar
    {
        private bool disposed;

        public StatusBar(Engine engine)
            : base(engine, ContainerType.StatusBar)
        {
        }

        /// <summary>
        /// The order in which children are hidden when the bar gets too narrow: the child whose
        /// index comes first in the list is hidden first.
        /// </summary>
        public List<int> Priority { get; set; }

        protected override void OnImplCreated(StackPanel impl)
        {
            impl.SizeChanged += impl_SizeChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                GetImpl().SizeChanged -= impl_SizeChanged;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Shows every child, then hides children in Priority order until the rest fit the width.
        /// </summary>
        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.Priority == null || this.Priority.Count == 0) return;

            double total = 0;
            foreach (View child in this.Children)
            {
                FrameworkElement element = child.GetNativeImpl();
                element.Visibility = System.Windows.Visibility.Visible;
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                total += element.DesiredSize.Width;
            }

            foreach (int index in this.Priority)
            {
                if (total <= GetImpl().ActualWidth) break;
                if (index < 0 || index >= this.Children.Count) continue;
                FrameworkElement element = this.Children[index].GetNativeImpl();
                total -= element.DesiredSize.Width;
                element.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
