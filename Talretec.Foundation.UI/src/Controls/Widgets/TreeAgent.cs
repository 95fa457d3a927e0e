/*
 * Gives a tree two small buttons, + and -, that expand or collapse every node of the tree the
 * agent was built with. The buttons are created the first time the native element is asked for. A
 * click walks each top node and all its descendants, then runs the agent's command and raises
 * Commanding, in that order. Create builds the agent and calls Init on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A bar of actions on a tree: expand all and collapse all. Each action runs the agent's
    /// command and raises Commanding.
    /// </summary>
    public class TreeAgent : Widget
    {
        /// <summary>
        /// The tree may be null; then a click only runs the command and raises the event.
        /// </summary>
        private readonly TreeView treeView;
        private StackPanel impl;
        private EventHandler commanding;
        private bool disposed;

        public TreeAgent(Engine engine, TreeView treeView)
            : base(engine)
        {
            this.treeView = treeView;
        }

        public static TreeAgent Create(Engine engine, TreeView treeView)
        {
            TreeAgent agent = new TreeAgent(engine, treeView);
            agent.Init();
            return agent;
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new StackPanel() { Orientation = Orientation.Horizontal };
                System.Windows.Controls.Button expand = new System.Windows.Controls.Button() { Content = "+", Width = 20 };
                System.Windows.Controls.Button collapse = new System.Windows.Controls.Button() { Content = "-", Width = 20 };
                expand.Click += (s, e) => ExpandAll(true);
                collapse.Click += (s, e) => ExpandAll(false);
                this.impl.Children.Add(expand);
                this.impl.Children.Add(collapse);
            }
            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                // Disposal drops every Commanding subscriber; the flag makes a repeated call do
                // nothing.
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void ExpandAll(bool expand)
        {
            if (this.treeView != null)
            {
                foreach (TreeViewItem item in this.treeView.Children)
                {
                    Expand(item, expand);
                }
            }

            // The command runs after every node has changed state, and subscribers are told last.
            RunCommand();
            if (this.commanding != null)
            {
                this.commanding(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The state is set on the node first, then the method recurses into every child, so
        /// collapsed branches change as well.
        /// </summary>
        private static void Expand(TreeViewItem item, bool expand)
        {
            item.IsExpanded = expand;
            foreach (TreeViewItem child in item.Children)
            {
                Expand(child, expand);
            }
        }
    }
}
