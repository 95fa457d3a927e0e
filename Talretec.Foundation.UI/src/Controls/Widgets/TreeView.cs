/*
 * Wraps a native tree (a TreeViewImpl made on first use by the overridable CreateImpl) and keeps
 * its top nodes in a list that mirrors the native Items index for index. Nodes are inserted and
 * removed here through InsertAt and RemoveItem, or through the parent node's InsertAt and
 * RemoveChild. Each change to the top list ends in ShowNoList, which paints the no-list text while
 * the tree is empty. A native selection change runs the command and raises Commanding unless
 * IsEventLock is set, which Move sets while it detaches and reinserts a node.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A tree of TreeViewItem nodes. Selecting a node runs the command and raises Commanding.
    /// </summary>
    public class TreeView : Widget
    {
        private TreeViewImpl impl;
        private readonly List<TreeViewItem> children = new List<TreeViewItem>();
        private EventHandler commanding;
        /// <summary>
        /// The style stays null until Style is set; only an explicit style is copied onto nodes,
        /// while the getter's TextOnly fallback is not.
        /// </summary>
        private TreeViewItemStyle? style;
        /// <summary>
        /// This is the text painted behind an empty tree; a null or empty value turns the painting
        /// off.
        /// </summary>
        private string noListText;
        private bool disposed;

        public TreeView(Engine engine)
            : base(engine)
        {
        }

        #region Properties

        /// <summary>
        /// The top nodes.
        /// </summary>
        public List<TreeViewItem> Children
        {
            get { return this.children; }
        }

        public int ItemsCount
        {
            get { return this.children.Count; }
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
        /// The style given to the nodes added to the tree from now on.
        /// </summary>
        public TreeViewItemStyle Style
        {
            get { return this.style ?? TreeViewItemStyle.TextOnly; }
            set { this.style = value; }
        }

        /// <summary>
        /// The bar of tree actions that goes with the tree.
        /// </summary>
        public TreeAgent TreeAgent { get; set; }

        public TreeViewItem SelectedItem
        {
            get
            {
                // The native selected node is mapped back to its widget through Owner; the result
                // is null when nothing is selected or the selection is not a node.
                TreeViewItemImpl selected = GetImpl().SelectedItem as TreeViewItemImpl;
                return selected != null ? selected.Owner : null;
            }
            set
            {
                if (value != null)
                {
                    // Every ancestor is expanded first so the node is shown in the tree when it
                    // becomes selected.
                    for (TreeViewItem parent = value.GetParent(); parent != null; parent = parent.GetParent())
                    {
                        parent.IsExpanded = true;
                    }
                    value.GetImpl().IsSelected = true;
                }
                else
                {
                    // A null value clears whichever node is selected at the moment.
                    TreeViewItemImpl selected = GetImpl().SelectedItem as TreeViewItemImpl;
                    if (selected != null) selected.IsSelected = false;
                }
            }
        }

        #endregion

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        #region Items

        public void AddItem(TreeViewItem item)
        {
            InsertAt(this.children.Count, item);
        }

        /// <summary>
        /// Inserts item as the next sibling of after; a null after makes it the first top node.
        /// </summary>
        public void InsertItemAfter(TreeViewItem after, TreeViewItem item)
        {
            // A nested after is handed to its parent node. For a top-level or null after, IndexOf
            // plus one gives the slot: a null after, or one not in the top list, yields -1 + 1 =
            // 0, the first position.
            if (after != null && after.GetParent() != null)
            {
                after.GetParent().InsertAfter(after, item);
                return;
            }
            InsertAt(this.children.IndexOf(after) + 1, item);
        }

        /// <summary>
        /// Removes and disposes the node; with selectNext the next sibling (or else the previous
        /// one, or else the parent) is selected.
        /// </summary>
        public void RemoveItem(TreeViewItem item, bool selectNext = false)
        {
            if (item == null) return;
            // GetSiblings returns the live list, so after the removal siblings[index] is the node
            // that followed item. With siblings A, B and C, removing B leaves C at index 1.
            // Removing C leaves index 2 past the end, so B is chosen. Removing an only child
            // selects the parent.
            List<TreeViewItem> siblings = GetSiblings(item);
            int index = siblings.IndexOf(item);
            // The parent is read before the removal because RemoveChild clears the node's parent
            // link.
            TreeViewItem parent = item.GetParent();

            if (parent != null)
            {
                parent.RemoveChild(item);
            }
            else
            {
                this.children.Remove(item);
                GetImpl().Items.Remove(item.GetNativeImpl());
            }

            if (selectNext)
            {
                if (index < siblings.Count) this.SelectedItem = siblings[index];
                else if (index > 0) this.SelectedItem = siblings[index - 1];
                else this.SelectedItem = parent;
            }
            // Disposing the node also disposes its descendants; the no-list text is refreshed
            // afterwards.
            item.Dispose();
            ShowNoList();
        }

        public void InsertItem(int index, TreeViewItem item)
        {
            // The index is clamped into 0..count: -3 becomes 0, and 99 with two top nodes becomes
            // 2.
            InsertAt(Math.Max(0, Math.Min(index, this.children.Count)), item);
        }

        /// <summary>
        /// Removes every node; an alias the updaters use.
        /// </summary>
        public void RemoveAllData()
        {
            RemoveAllItem();
        }

        /// <summary>
        /// The position of the node among its siblings, or -1.
        /// </summary>
        public int GetItemIndex(TreeViewItem item)
        {
            return GetItemIndexOfSibling(item);
        }

        /// <summary>
        /// Appends to text the captions of item, its following siblings and their expanded
        /// descendants, one per line, indented by a tab per level.
        /// </summary>
        public void GetVisibleItemText(TreeViewItem item, ref string text)
        {
            // The loop walks item and its later siblings, and each expanded node recurses from its
            // first child. With top nodes A (expanded, child A1) and B, starting at A gives A,
            // then a tab plus A1, then B, one line each.
            for (TreeViewItem node = item; node != null; node = GetNextSiblingItem(node))
            {
                // A hidden node is skipped together with its whole subtree.
                if (node.Visibility != AttrType.Visibility.Show) continue;
                text += new string('\t', GetItemLevel(node)) + node.Caption + Environment.NewLine;
                if (node.IsExpanded && node.Children.Count > 0)
                {
                    GetVisibleItemText(node.Children[0], ref text);
                }
            }
        }

        /// <summary>
        /// Shows the text instead of the nodes while the tree has none.
        /// </summary>
        public void SetNoList(string text)
        {
            this.noListText = text;
            ShowNoList();
        }

        public void SelectItem(TreeViewItem item)
        {
            this.SelectedItem = item;
        }

        /// <summary>
        /// Expands the node and the nodes above it.
        /// </summary>
        public void Expand(TreeViewItem item)
        {
            // This starts with the node itself, unlike the SelectedItem setter, which expands only
            // the ancestors.
            for (TreeViewItem node = item; node != null; node = node.GetParent())
            {
                node.IsExpanded = true;
            }
        }

        /// <summary>
        /// The first top node, or null.
        /// </summary>
        public TreeViewItem GetRootItem()
        {
            return this.children.Count > 0 ? this.children[0] : null;
        }

        /// <summary>
        /// The node after item in depth-first order (first child, else next sibling, else the
        /// next sibling of an ancestor), or null after the last.
        /// </summary>
        public TreeViewItem GetNextItem(TreeViewItem item)
        {
            if (item == null) return null;
            // With A having child A1 and a top sibling B, the next of A is A1, and the next of A1
            // is B, found by climbing from A1 to A.
            if (item.Children.Count > 0) return item.Children[0];
            for (TreeViewItem node = item; node != null; node = node.GetParent())
            {
                TreeViewItem sibling = GetNextSiblingItem(node);
                if (sibling != null) return sibling;
            }
            return null;
        }

        public TreeViewItem GetNextSiblingItem(TreeViewItem item)
        {
            if (item == null) return null;
            List<TreeViewItem> siblings = GetSiblings(item);
            int index = siblings.IndexOf(item);
            // An index of -1 (not in its sibling list) or the last index both give null.
            return index >= 0 && index + 1 < siblings.Count ? siblings[index + 1] : null;
        }

        /// <summary>
        /// The position of the node among its siblings, or -1.
        /// </summary>
        public int GetItemIndexOfSibling(TreeViewItem item)
        {
            return item == null ? -1 : GetSiblings(item).IndexOf(item);
        }

        public void RemoveAllItem()
        {
            // The loop iterates a copy; each native element is removed and each node disposed,
            // then the list is emptied and the no-list text shown.
            foreach (TreeViewItem item in this.children.ToArray())
            {
                GetImpl().Items.Remove(item.GetNativeImpl());
                item.Dispose();
            }
            this.children.Clear();
            ShowNoList();
        }

        /// <summary>
        /// Moves the node one place up among its siblings and keeps it selected.
        /// </summary>
        public void MovePrevious(TreeViewItem item)
        {
            Move(item, -1);
        }

        public void MoveNext(TreeViewItem item)
        {
            Move(item, 1);
        }

        public bool IsFirstItem(TreeViewItem item)
        {
            List<TreeViewItem> siblings = GetSiblings(item);
            return siblings.IndexOf(item) == 0;
        }

        public bool IsLastItem(TreeViewItem item)
        {
            List<TreeViewItem> siblings = GetSiblings(item);
            return siblings.IndexOf(item) == siblings.Count - 1;
        }

        /// <summary>
        /// 0 for a top node, 1 for its children, and so on.
        /// </summary>
        public int GetItemLevel(TreeViewItem item)
        {
            int level = 0;
            // The loop counts parent links up to a top node, so a child of a top node gets 1.
            for (TreeViewItem parent = item.GetParent(); parent != null; parent = parent.GetParent())
            {
                level++;
            }
            return level;
        }

        public void ScrollToSelectedItem()
        {
            TreeViewItem selected = this.SelectedItem;
            if (selected != null)
            {
                // Only the selected node's native element is asked to scroll into view; nothing
                // happens without a selection.
                selected.GetNativeImpl().BringIntoView();
            }
        }

        #endregion

        #region Methods

        public override ITalretecView Find(string id, bool descendant)
        {
            // The tree-action bar is matched by id before any node; the nodes are then searched
            // through FindInChildren with the same descendant flag.
            if (this.TreeAgent != null && this.TreeAgent.Id == id) return this.TreeAgent;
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
                // Nodes are removed and disposed first. The selection handler is detached before
                // the native tree is disposed, then the agent bar is disposed and the Commanding
                // subscribers are dropped.
                RemoveAllItem();
                if (this.impl != null)
                {
                    this.impl.SelectedItemChanged -= impl_SelectedItemChanged;
                    this.impl.Dispose();
                }
                if (this.TreeAgent != null)
                {
                    this.TreeAgent.Dispose();
                    this.TreeAgent = null;
                }
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private List<TreeViewItem> GetSiblings(TreeViewItem item)
        {
            TreeViewItem parent = item.GetParent();
            // This is the parent's live Children list, or the top list for a top node, so callers
            // that change it see the change.
            return parent != null ? parent.Children : this.children;
        }

        private void Move(TreeViewItem item, int offset)
        {
            if (item == null) return;
            List<TreeViewItem> siblings = GetSiblings(item);
            int index = siblings.IndexOf(item);
            // With siblings A, B and C, MoveNext(A) gives index 0 and target 1; A is taken out,
            // leaving B and C, and inserted at 1, giving B, A, C. Moving the first node up or the
            // last node down does nothing.
            int target = index + offset;
            if (index < 0 || target < 0 || target >= siblings.Count) return;

            TreeViewItem parent = item.GetParent();
            // Events are locked while the node is detached and reinserted so selection changes in
            // between do not run the command; the selection is restored only after the lock is
            // lifted.
            IsEventLock = true;
            if (parent != null)
            {
                parent.RemoveChild(item);
                parent.InsertAt(target, item, false, false, false);
            }
            else
            {
                this.children.RemoveAt(index);
                GetImpl().Items.Remove(item.GetNativeImpl());
                // The top-level path goes through InsertAt again, which also reapplies Style and
                // refreshes the no-list text.
                InsertAt(target, item);
            }
            IsEventLock = false;
            this.SelectedItem = item;
        }

        private void InsertAt(int index, TreeViewItem item)
        {
            if (item == null) return;
            // Both the tree and the parent of the node are set, then the node is placed in
            // children and in the native Items at the same index.
            item.TreeView = this;
            item.Parent = this;
            if (this.style.HasValue) item.Style = this.style.Value;
            this.children.Insert(index, item);
            GetImpl().Items.Insert(index, item.GetNativeImpl());
            ShowNoList();
        }

        private void ShowNoList()
        {
            // Clearing the local Background lets the style's background show again once nodes
            // exist or the text is removed.
            if (string.IsNullOrEmpty(this.noListText) || this.children.Count > 0)
            {
                GetImpl().ClearValue(System.Windows.Controls.Control.BackgroundProperty);
                return;
            }
            // The gray, wrapping text becomes a centered, unstretched VisualBrush that is set as
            // the tree's Background.
            System.Windows.Controls.TextBlock content = new System.Windows.Controls.TextBlock() { Text = this.noListText, Margin = new Thickness(4), Foreground = System.Windows.Media.Brushes.Gray, TextWrapping = TextWrapping.Wrap };
            GetImpl().Background = new System.Windows.Media.VisualBrush(content) { Stretch = System.Windows.Media.Stretch.None, AlignmentX = System.Windows.Media.AlignmentX.Center, AlignmentY = System.Windows.Media.AlignmentY.Center };
        }

        private void impl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The change is ignored while Move holds the lock and when it leaves no node selected,
            // such as after the selection is cleared.
            if (this.IsEventLock || this.SelectedItem == null) return;

            // RunCommand runs before the Commanding subscribers are told.
            RunCommand();
            if (this.commanding != null)
            {
                this.commanding(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The native tree the subclass draws with.
        /// </summary>
        protected virtual TreeViewImpl CreateImpl()
        {
            // The method is overridable so a subclass can supply its own native tree; it is called
            // only from GetImpl, when no native tree exists yet.
            return new TreeViewImpl(this);
        }

        public TreeViewImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The native tree is made on first use, and the selection handler is attached only
                // here, once per native tree.
                this.impl = CreateImpl();
                this.impl.SelectedItemChanged += impl_SelectedItemChanged;
            }
            return this.impl;
        }

        #endregion
    }
}
