using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Base of the bars of widgets in a row (toolbox page, toolbar, status bar group). Its
    /// children are loaded from the stored UX XML the first time it is shown.
    /// </summary>
    public abstract class WidgetBar : Widget, ILazyView
    {
        private readonly ContainerType childType;
        private StackPanel impl;
        private readonly List<View> children = new List<View>();
        private bool disposed;

        /// <summary>
        /// childType is the container the children are loaded into by default.
        /// </summary>
        protected WidgetBar(Engine engine, ContainerType childType)
            : base(engine)
        {
            this.childType = childType;
        }

        public string Caption { get; set; }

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

        public void LoadChildren()
        {
            LoadChildren(this.childType);
        }

        /// <summary>
        /// Builds the children from the stored XML once.
        /// </summary>
        public void LoadChildren(ContainerType type)
        {
            if (this.LazyViewCreater != null && string.IsNullOrEmpty(this.XmlText) == false)
            {
                this.LazyViewCreater.CreateChildViews(this, type);
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.children, id, descendant);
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
                    this.impl.Children.Clear();
                }
                DisposeChildren(this.children);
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

        protected StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new StackPanel() { Orientation = Orientation.Horizontal };
                this.impl.IsVisibleChanged += impl_IsVisibleChanged;
                OnImplCreated(this.impl);
            }
            return this.impl;
        }

        /// <summary>
        /// The row panel was created; a subclass hooks its events here.
        /// </summary>
        protected virtual void OnImplCreated(StackPanel impl)
        {
        }
    }
}
