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
    public class StatusBar : Widget, ILazyView
    {
        private StackPanel impl;
        private readonly List<View> children = new List<View>();
        private bool disposed;

        public StatusBar(Engine engine)
            : base(engine)
        {
        }

        public string Caption { get; set; }

        /// <summary>
        /// The order in which children are hidden when the bar gets too narrow: the child whose
        /// index comes first in the list is hidden first.
        /// </summary>
        public List<int> Priority { get; set; }

        #region ILazyView

        public List<View> Children
        {
            get { return this.children; }
        }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        #endregion

        public void Add(Widget widget)
        {
            if (widget == null) return;
            widget.Parent = this;
            this.children.Add(widget);
            GetImpl().Children.Add(widget.GetNativeImpl());
        }

        /// <summary>
        /// Builds the children from the stored XML once.
        /// </summary>
        public void LoadChildren(ContainerType type = ContainerType.StatusBar)
        {
            if (this.LazyViewCreater != null && string.IsNullOrEmpty(this.XmlText) == false)
            {
                this.LazyViewCreater.CreateChildViews(this, type);
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            foreach (View child in this.children)
            {
                if (child.Id == id) return child;
                if (descendant)
                {
                    ITalretecView found = child.Find(id, true);
                    if (found != null) return found;
                }
            }
            return null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            if (this.Visibility != AttrType.Visibility.Show) return;
            foreach (View child in this.children.ToArray())
            {
                child.Update(flag);
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.IsVisibleChanged -= impl_IsVisibleChanged;
                    this.impl.SizeChanged -= impl_SizeChanged;
                    this.impl.Children.Clear();
                }
                foreach (View child in this.children)
                {
                    child.Dispose();
                }
                this.children.Clear();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                LoadChildren();
            }
        }

        /// <summary>
        /// Shows every child, then hides children in Priority order until the rest fit the width.
        /// </summary>
        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.Priority == null || this.Priority.Count == 0) return;

            double total = 0;
            foreach (View child in this.children)
            {
                FrameworkElement element = child.GetNativeImpl();
                element.Visibility = System.Windows.Visibility.Visible;
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                total += element.DesiredSize.Width;
            }

            foreach (int index in this.Priority)
            {
                if (total <= this.impl.ActualWidth) break;
                if (index < 0 || index >= this.children.Count) continue;
                FrameworkElement element = this.children[index].GetNativeImpl();
                total -= element.DesiredSize.Width;
                element.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new StackPanel() { Orientation = Orientation.Horizontal };
                this.impl.IsVisibleChanged += impl_IsVisibleChanged;
                this.impl.SizeChanged += impl_SizeChanged;
            }
            return this.impl;
        }
    }
}
