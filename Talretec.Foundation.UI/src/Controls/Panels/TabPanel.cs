using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// Holds several child panels in one place and shows one of them at a time.
    /// </summary>
    public class TabPanel : Panel, IWidgetCollection
    {
        private System.Windows.Controls.Grid impl;
        private readonly List<Widget> children = new List<Widget>();
        private bool disposed;

        public TabPanel(Engine engine)
            : base(engine)
        {
        }

        public override List<Widget> Children
        {
            get { return this.children; }
        }

        IList<Widget> IWidgetCollection.Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// Adds a child; only the first child added is shown until another is selected.
        /// </summary>
        public override void Add(ITalretecWidget widget)
        {
            Widget child = widget as Widget;
            if (child == null) return;
            child.Parent = this;
            child.Visibility = this.children.Count == 0 ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            this.children.Add(child);
            GetImpl().Children.Add(child.GetNativeImpl());
        }

        /// <summary>
        /// Shows the child with this id and hides the others; an unknown id changes nothing.
        /// </summary>
        public void SelectChildPanel(string id)
        {
            if (this.children.Find(child => child.Id == id) == null) return;
            foreach (Widget child in this.children)
            {
                child.Visibility = child.Id == id ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            }
        }

        /// <summary>
        /// Shows the child at the index and hides the others; an index out of range changes nothing.
        /// </summary>
        public void SelectChildPanel(int index)
        {
            if (index < 0 || index >= this.children.Count) return;
            for (int i = 0; i < this.children.Count; i++)
            {
                this.children[i].Visibility = i == index ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            }
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            foreach (Widget child in this.children)
            {
                if (child.Visibility == AttrType.Visibility.Show) child.Update(flag);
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
                if (this.impl != null) this.impl.Children.Clear();
                foreach (Widget child in this.children) child.Dispose();
                this.children.Clear();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private System.Windows.Controls.Grid GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.Grid();
            }
            return this.impl;
        }
    }
}
