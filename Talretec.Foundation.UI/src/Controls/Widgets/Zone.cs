/*
 * Lays out a section as a DockPanel whose header strip (caption text followed by the header view)
 * docks at the bottom or right while the body view fills the rest. The native parts are built on
 * first use by GetImpl, which each property calls before touching them. Clicking the header strip
 * toggles IsExpanded; expanding a zone that has no body yet, but has a lazy creator and XmlText,
 * has the creator build the child views and takes the first child as the body. The header and body
 * views are owned by the zone and disposed when replaced or when the zone is disposed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A section with a header view and a body view. A collapsed zone builds its body from the
    /// stored UX XML the first time it is expanded.
    /// </summary>
    public class Zone : Widget, ILazyView
    {
        private DockPanel impl;
        private HeaderParts partHeader;
        private ContentControl partBody;
        private readonly List<View> children = new List<View>();
        private View header;
        private View body;
        /// <summary>
        /// Starts as Bottom to match the dock that GetImpl gives the header strip.
        /// </summary>
        private HeaderStyle headerStyle = HeaderStyle.Bottom;
        private bool disposed;

        public Zone(Engine engine)
            : base(engine)
        {
        }

        public string Caption
        {
            get { GetImpl(); return this.partHeader.Caption.Text; }
            // A null caption shows as empty text, while AutomationInfo receives the value as
            // given.
            set { GetImpl(); this.partHeader.Caption.Text = value ?? string.Empty; AutomationInfo = value; }
        }

        /// <summary>
        /// Where the header sits relative to the body.
        /// </summary>
        public HeaderStyle HeaderStyle
        {
            get { return this.headerStyle; }
            // Any value other than Right docks the header at the bottom.
            set { this.headerStyle = value; GetImpl(); DockPanel.SetDock(this.partHeader.Panel, value == HeaderStyle.Right ? Dock.Right : Dock.Bottom); }
        }

        public bool IsExpanded
        {
            // A WPF element is Visible by default, so a new zone counts as expanded until
            // IsExpanded is set to false.
            get { GetImpl(); return this.partBody.Visibility == System.Windows.Visibility.Visible; }
            set
            {
                GetImpl();
                // The body is built from XML only on an expand while no body exists; once set,
                // later expands skip this. If the creator adds no children, the body stays null
                // and the build runs again on the next expand.
                if (value && this.body == null && this.LazyViewCreater != null && string.IsNullOrEmpty(this.XmlText) == false)
                {
                    this.LazyViewCreater.CreateChildViews(this, this.ContainerType);
                    if (this.children.Count > 0) this.Body = this.children[0];
                }
                this.partBody.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public View Header
        {
            get { return this.header; }
            set
            {
                // The old header is disposed only when a different view replaces it, so assigning
                // the same view again keeps it alive.
                if (this.header != null && this.header != value) this.header.Dispose();
                this.header = value;
                if (value != null) value.Parent = this;
                GetImpl();
                this.partHeader.Content.Content = value != null ? value.GetNativeImpl() : null;
            }
        }

        public View Body
        {
            get { return this.body; }
            set
            {
                if (this.body != null && this.body != value) this.body.Dispose();
                this.body = value;
                if (value != null) value.Parent = this;
                GetImpl();
                this.partBody.Content = value != null ? value.GetNativeImpl() : null;
            }
        }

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
            // Checks the header, then the body; without descendant only their own ids match, and a
            // body not yet built is not searched.
            foreach (View view in new View[] { this.header, this.body })
            {
                if (view == null) continue;
                if (view.Id == id) return view;
                if (descendant)
                {
                    ITalretecView found = view.Find(id, true);
                    if (found != null) return found;
                }
            }
            return null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            if (this.header != null) this.header.Update(flag);
            // A collapsed body is not updated.
            if (this.body != null && this.IsExpanded) this.body.Update(flag);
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
                // partHeader is null when the native parts were never built, so there is no
                // handler to remove.
                if (this.partHeader != null) this.partHeader.Panel.MouseLeftButtonUp -= header_MouseLeftButtonUp;
                // Assigning null goes through the setters, which dispose the current header and
                // body views.
                this.Header = null;
                this.Body = null;
                this.children.Clear();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void header_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.IsExpanded = !this.IsExpanded;
        }

        private DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.partHeader = new HeaderParts();
                this.partHeader.Panel.MouseLeftButtonUp += header_MouseLeftButtonUp;
                this.partBody = new ContentControl();
                // The body is added last, so with LastChildFill it takes all the space the header
                // strip leaves.
                this.impl = new DockPanel() { LastChildFill = true };
                DockPanel.SetDock(this.partHeader.Panel, Dock.Bottom);
                this.impl.Children.Add(this.partHeader.Panel);
                this.impl.Children.Add(this.partBody);
            }
            return this.impl;
        }

        /// <summary>
        /// The parts of the header: its caption and the header view.
        /// </summary>
        private sealed class HeaderParts
        {
            public readonly StackPanel Panel = new StackPanel() { Orientation = Orientation.Horizontal };
            public readonly TextBlock Caption = new TextBlock() { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2) };
            public readonly ContentControl Content = new ContentControl();

            public HeaderParts()
            {
                this.Panel.Children.Add(this.Caption);
                this.Panel.Children.Add(this.Content);
            }
        }
    }
}
