/*
 * Shows one check box per visibility object, each keeping its object in Tag. A click writes Show
 * or Collapse back to that object, records it as SelectedObject, runs the command and then raises
 * Commanding. Update copies each object's current status back into its check mark. Dispose unhooks
 * the lines and drops the objects and the Commanding handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A list of check lines, one per toolbar, toolbox or workspace, that shows or hides it.
    /// A click toggles the object, runs the command and raises Commanding.
    /// </summary>
    public class VisibilityList : Widget
    {
        private StackPanel impl;
        /// <summary>
        /// Holds each object added; it is cleared only by Dispose.
        /// </summary>
        private readonly List<IVisibilityObject> objects = new List<IVisibilityObject>();
        private EventHandler commanding;
        private bool disposed;

        public VisibilityList(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The object of the last line clicked.
        /// </summary>
        public IVisibilityObject SelectedObject { get; private set; }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public void AddVisibilityLists(IEnumerable<IVisibilityObject> visibilityObjects)
        {
            // A null sequence adds nothing, and the same object given twice gets two lines.
            if (visibilityObjects == null) return;
            foreach (IVisibilityObject item in visibilityObjects)
            {
                this.objects.Add(item);
                // Only the Show status starts the box checked; any other status leaves it
                // unchecked.
                CheckBox line = new CheckBox() { Content = item.Caption, Tag = item, IsChecked = item.VisibilityStatus == AttrType.Visibility.Show, Margin = new Thickness(2) };
                line.Click += line_Click;
                GetImpl().Children.Add(line);
            }
        }

        /// <summary>
        /// Refreshes the check marks from the objects.
        /// </summary>
        public override void Update(int flag)
        {
            base.Update(flag);
            // Every child is cast to CheckBox, so the panel must hold only lines added by
            // AddVisibilityLists.
            foreach (CheckBox line in GetImpl().Children)
            {
                line.IsChecked = ((IVisibilityObject)line.Tag).VisibilityStatus == AttrType.Visibility.Show;
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                // Handlers are unhooked before the children are removed from the panel.
                foreach (CheckBox line in this.impl.Children) line.Click -= line_Click;
                this.impl.Children.Clear();
                this.objects.Clear();
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void line_Click(object sender, RoutedEventArgs e)
        {
            CheckBox line = (CheckBox)sender;
            IVisibilityObject item = (IVisibilityObject)line.Tag;
            // IsChecked is nullable; only true gives Show, and false or null gives Collapse.
            item.VisibilityStatus = line.IsChecked == true ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            this.SelectedObject = item;

            // The command runs before Commanding is raised, so Commanding handlers see the state
            // after the command.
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
                // Created on first use, so AddVisibilityLists, Update and GetNativeImpl can be
                // called in any order.
                this.impl = new StackPanel();
            }
            return this.impl;
        }
    }
}
