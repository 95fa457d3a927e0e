/*
 * Wraps a WPF Expander and holds at most one child view, whose native element becomes the
 * expander's content. GetImpl builds the WPF control on first use and sends both its Expanded and
 * Collapsed events to one handler. On the first expand of an empty section, that handler builds
 * the child through LazyViewCreater; it then runs the command unless IsEventLock is set. Update
 * reaches the child only while the section is expanded or forced, and Dispose unhooks the events
 * and disposes the child through the Child setter.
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
    /// A captioned section that shows or hides its one child. A collapsed section builds its
    /// child from the stored UX XML the first time it is expanded. Expanding or collapsing runs
    /// the command.
    /// </summary>
    public class Expander : Widget, ILazyView
    {
        private System.Windows.Controls.Expander impl;
        /// <summary>
        /// Filled by the lazy view creator; only its first entry is shown, as Child.
        /// </summary>
        private readonly List<View> children = new List<View>();
        private View child;
        private bool disposed;

        public Expander(Engine engine)
            : base(engine)
        {
        }

        public static Expander Create(Engine engine)
        {
            Expander expander = new Expander(engine);
            expander.Init();
            return expander;
        }

        public string Caption
        {
            get { return GetImpl().Header as string; }
            set { GetImpl().Header = value; AutomationInfo = value; }
        }

        public View Child
        {
            get { return this.child; }
            set
            {
                // A replaced child is disposed, so the section owns its child; setting the same
                // view again keeps it alive.
                if (this.child != null && this.child != value)
                {
                    this.child.Dispose();
                }
                this.child = value;
                if (value != null) value.Parent = this;
                // Null empties the native content.
                GetImpl().Content = value != null ? value.GetNativeImpl() : null;
            }
        }

        public bool IsExpand
        {
            get { return GetImpl().IsExpanded; }
            // The lock stops a change made from code from running the command. The handler still
            // builds a lazy child, because that step comes before its lock check.
            set { IsEventLock = true; GetImpl().IsExpanded = value; IsEventLock = false; }
        }

        /// <summary>
        /// The check state shown by a checkable section header.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Animates the opening.
        /// </summary>
        public bool IsSupportAni { get; set; }

        /// <summary>
        /// Updates the child even while the section is collapsed.
        /// </summary>
        public bool IsForcedUpdate { get; set; }

        #region ILazyView

        public List<View> Children
        {
            get { return this.children; }
        }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        #endregion

        public override ITalretecView Find(string id, bool descendant)
        {
            // Only the one child is searched: a match on its Id returns it, otherwise the search
            // goes on inside it with the same descendant flag.
            if (this.child == null) return null;
            if (this.child.Id == id) return this.child;
            return this.child.Find(id, descendant);
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            // A collapsed section skips its child unless IsForcedUpdate is set, so hidden content
            // is not refreshed.
            if (this.child != null && (GetImpl().IsExpanded || this.IsForcedUpdate))
            {
                this.child.Update(flag);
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
                    this.impl.Expanded -= impl_ExpandedChanged;
                    this.impl.Collapsed -= impl_ExpandedChanged;
                }
                // Going through the setter disposes the child as well as detaching it.
                this.Child = null;
                this.children.Clear();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            // Expanded and Collapsed are routed events, so those bubbling up from a nested
            // expander arrive here too; only the event raised by this control counts.
            if (e.OriginalSource != sender) return;
            // The lazy build needs a creator and non-empty XmlText, and it runs only while no
            // child exists, so once Child is set later expands skip it.
            if (this.impl.IsExpanded && this.child == null && this.LazyViewCreater != null && string.IsNullOrEmpty(this.XmlText) == false)
            {
                this.LazyViewCreater.CreateChildViews(this, this.ContainerType);
                // If the creator added no view, the section stays empty and the build is tried
                // again on the next expand.
                if (this.children.Count > 0)
                {
                    this.Child = this.children[0];
                }
            }
            if (this.IsEventLock) return;

            RunCommand();
        }

        private System.Windows.Controls.Expander GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.Expander();
                this.impl.Expanded += impl_ExpandedChanged;
                this.impl.Collapsed += impl_ExpandedChanged;
            }
            return this.impl;
        }
    }
}
