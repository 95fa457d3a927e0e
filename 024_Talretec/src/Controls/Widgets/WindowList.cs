using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The list of open documents (Window menu). The updater fills it; picking a line selects
    /// it, runs the command and raises Commanding.
    /// </summary>
    public class WindowList : Widget
    {
        private StackPanel impl;
        private readonly List<WindowListItem> children = new List<WindowListItem>();
        private EventHandler commanding;
        private bool disposed;

        public WindowList(Engine engine)
            : base(engine)
        {
        }

        public static WindowList Create(Engine engine)
        {
            WindowList list = new WindowList(engine);
            list.Init();
            return list;
        }

        public List<WindowListItem> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// The checked line, or null.
        /// </summary>
        public WindowListItem SelectedItem
        {
            get { return this.children.Find(item => item.IsChecked == true); }
        }

        /// <summary>
        /// The path (or title) of the document picked last, or null.
        /// </summary>
        public string SelectedId
        {
            get
            {
                WindowListItem item = this.SelectedItem;
                return item == null ? null : (string.IsNullOrEmpty(item.Id) ? item.Caption : item.Id);
            }
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        /// <summary>
        /// Adds a line for a document; a document without a path is named by its title.
        /// </summary>
        public void SetWindowList(string filePath, string title, bool isSelected)
        {
            WindowListItem item = new WindowListItem(this.Engine);
            item.Id = filePath ?? string.Empty;
            item.Caption = string.IsNullOrEmpty(title) ? filePath : title;
            item.IsToggle = true;
            item.IsChecked = isSelected;
            item.Parent = this;
            item.Commanding += item_Commanding;
            this.children.Add(item);
            GetImpl().Children.Add(item.GetNativeImpl());
        }

        public void Clear()
        {
            GetImpl().Children.Clear();
            foreach (WindowListItem item in this.children)
            {
                item.Commanding -= item_Commanding;
                item.Dispose();
            }
            this.children.Clear();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return this.children.Find(item => item.Id == id);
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
                Clear();
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void item_Commanding(object sender, EventArgs e)
        {
            foreach (WindowListItem item in this.children)
            {
                item.IsChecked = item == sender;
            }
            if (this.CommandRef != null)
            {
                this.Engine.ActorManager.SetRunningSourceType(this.ContainerType);
                this.Engine.ActorManager.Run(this);
            }
            if (this.commanding != null)
            {
                this.commanding(this, EventArgs.Empty);
            }
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new StackPanel();
            }
            return this.impl;
        }
    }
}
