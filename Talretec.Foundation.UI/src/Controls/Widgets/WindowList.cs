using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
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
        /// Marks the caption of a line that belongs to the document above it.
        /// </summary>
        private const string ChildMarker = "  ┗";

        /// <summary>
        /// Adds a line for a document; a document without a path is named by its title.
        /// </summary>
        public void SetWindowList(string filePath, string title, bool isSelected)
        {
            AddLine(filePath, string.IsNullOrEmpty(title) ? filePath : title, isSelected);
        }

        /// <summary>
        /// Adds a line for a document; a child line (a further document of the window above it)
        /// is marked, and cannot be picked when isChildDisabled is set.
        /// </summary>
        public void SetWindowList(string filePath, string title, bool isSelected, bool isChild, bool isChildDisabled)
        {
            string caption = string.IsNullOrEmpty(title) ? filePath : title;
            WindowListItem item = AddLine(filePath, isChild ? ChildMarker + caption : caption, isSelected);
            if (isChild && isChildDisabled)
            {
                item.IsEnabled = false;
            }
        }

        /// <summary>
        /// Adds a line per document name (full path, or title when unsaved), in the order given,
        /// checking the current frame's line; with clear the lines shown so far go first.
        /// </summary>
        public void SetWindowList(Dictionary<string, FrameWindow> windows, bool clear)
        {
            if (clear)
            {
                Clear();
            }
            FrameWindow current = this.Engine.FrameSite != null ? this.Engine.FrameSite.CurrentFrame : null;
            foreach (KeyValuePair<string, FrameWindow> window in windows)
            {
                AddLine(window.Key, System.IO.Path.GetFileName(window.Key), window.Value == current);
            }
        }

        private WindowListItem AddLine(string filePath, string caption, bool isSelected)
        {
            WindowListItem item = new WindowListItem(this.Engine);
            item.Id = filePath ?? string.Empty;
            item.Caption = caption;
            item.IsToggle = true;
            item.IsChecked = isSelected;
            item.Parent = this;
            item.Commanding += item_Commanding;
            this.children.Add(item);
            GetImpl().Children.Add(item.GetNativeImpl());
            return item;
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
            RunCommand();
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
