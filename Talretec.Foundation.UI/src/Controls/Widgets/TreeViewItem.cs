using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// One node of a TreeView. It holds its child nodes; a change of its check state raises
    /// IsCheckedChanged.
    /// </summary>
    public class TreeViewItem : Widget
    {
        private TreeViewItemImpl impl;
        private readonly List<TreeViewItem> children = new List<TreeViewItem>();
        private TreeViewItem parentItem;
        private EventHandler isCheckedChanged;
        private bool disposed;

        public TreeViewItem(Engine engine)
            : base(engine)
        {
        }

        public static TreeViewItem Create(Engine engine)
        {
            TreeViewItem item = new TreeViewItem(engine);
            item.Init();
            return item;
        }

        #region Properties

        /// <summary>
        /// The tree the node is shown in.
        /// </summary>
        public TreeView TreeView { get; set; }

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public Image Image
        {
            get { return GetImpl().Image; }
            set { GetImpl().Image = value; }
        }

        /// <summary>
        /// The image shown while the node is selected.
        /// </summary>
        public Image SelectedImage
        {
            get { return GetImpl().SelectedImage; }
            set { GetImpl().SelectedImage = value; }
        }

        public object Tag { get; set; }

        public TreeViewItemStyle Style
        {
            get { return GetImpl().TreeViewItemStyle; }
            set { GetImpl().TreeViewItemStyle = value; }
        }

        public bool? IsChecked
        {
            get { return GetImpl().IsChecked; }
            set { GetImpl().IsChecked = value; }
        }

        public bool IsExpanded
        {
            get { return GetImpl().IsExpanded; }
            set { GetImpl().IsExpanded = value; }
        }

        public bool IsSelected
        {
            get { return GetImpl().IsSelected; }
            set { GetImpl().IsSelected = value; }
        }

        /// <summary>
        /// A value the node carries for its owner (besides Tag).
        /// </summary>
        public object Content { get; set; }

        /// <summary>
        /// Whether the caption of the node may be edited.
        /// </summary>
        public bool Editable { get; set; }

        public List<TreeViewItem> Children
        {
            get { return this.children; }
        }

        public int ItemsCount
        {
            get { return this.children.Count; }
        }

        #endregion

        /// <summary>
        /// The caption or the check state of the node changed.
        /// </summary>
        public event EventHandler Commanding;

        public event EventHandler IsCheckedChanged
        {
            add { this.isCheckedChanged += value; }
            remove { this.isCheckedChanged -= value; }
        }

        #region Methods

        /// <summary>
        /// The first child node (where new children are inserted), or null.
        /// </summary>
        public TreeViewItem GetChildItem()
        {
            return this.children.Count > 0 ? this.children[0] : null;
        }

        /// <summary>
        /// The parent node, or null for a top node.
        /// </summary>
        public TreeViewItem GetParent()
        {
            return this.parentItem;
        }

        /// <summary>
        /// Appends a child node; it can be selected, the node expanded and the child scrolled into view.
        /// </summary>
        public void InsertItem(int index, TreeViewItem item)
        {
            InsertAt(Math.Max(0, Math.Min(index, this.children.Count)), item, false, false, false);
        }

        public void RemoveAllChildItem()
        {
            foreach (TreeViewItem child in this.children.ToArray())
            {
                RemoveChild(child);
                child.Dispose();
            }
        }

        /// <summary>
        /// Starts editing the caption of an Editable node.
        /// </summary>
        public void ShowEditor()
        {
            GetImpl().ShowEditor();
        }

        /// <summary>
        /// The text shown in an empty caption (EmptyText of the node).
        /// </summary>
        public string HintText
        {
            get { return GetImpl().EmptyText; }
            set { GetImpl().EmptyText = value; }
        }

        public void AddItem(TreeViewItem item, bool select = false, bool expand = false, bool scroll = false)
        {
            InsertAt(this.children.Count, item, select, expand, scroll);
        }

        /// <summary>
        /// Inserts item as the next sibling of after, whichever node after belongs to; a null after
        /// makes item the first child of this node.
        /// </summary>
        public void InsertAfter(TreeViewItem after, TreeViewItem item, bool select = false, bool expand = false, bool scroll = false)
        {
            if (after != null && after.parentItem != this)
            {
                if (after.parentItem != null)
                {
                    after.parentItem.InsertAfter(after, item, select, expand, scroll);
                }
                else if (after.TreeView != null)
                {
                    after.TreeView.InsertItemAfter(after, item);
                    if (select) after.TreeView.SelectedItem = item;
                }
                return;
            }
            InsertAt(this.children.IndexOf(after) + 1, item, select, expand, scroll);
        }

        internal void InsertAt(int index, TreeViewItem item, bool select, bool expand, bool scroll)
        {
            if (item == null) return;
            item.parentItem = this;
            item.Parent = this;
            if (item.TreeView == null) item.TreeView = this.TreeView;
            this.children.Insert(index, item);
            GetImpl().Items.Insert(index, item.GetNativeImpl());
            if (expand) this.IsExpanded = true;
            if (select && this.TreeView != null) this.TreeView.SelectedItem = item;
            if (scroll) item.GetNativeImpl().BringIntoView();
        }

        internal void RemoveChild(TreeViewItem item)
        {
            this.children.Remove(item);
            GetImpl().Items.Remove(item.GetNativeImpl());
            item.parentItem = null;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.children, id, descendant);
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
                foreach (TreeViewItem child in this.children.ToArray())
                {
                    child.Dispose();
                }
                this.children.Clear();
                if (this.impl != null)
                {
                    this.impl.Commanding -= impl_Commanding;
                    this.impl.Dispose();
                    this.impl = null;
                }
                this.isCheckedChanged = null;
                this.Commanding = null;
                this.Tag = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        private void impl_Commanding(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsEventLock) return;
            if (e.Property.Name == "IsChecked" && this.isCheckedChanged != null)
            {
                this.isCheckedChanged(this, EventArgs.Empty);
            }
            if (this.Commanding != null)
            {
                this.Commanding(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The native node the subclass draws with.
        /// </summary>
        protected virtual TreeViewItemImpl CreateImpl()
        {
            return new TreeViewItemImpl(this);
        }

        public TreeViewItemImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = CreateImpl();
                this.impl.Commanding += impl_Commanding;
            }
            return this.impl;
        }
    }
}
