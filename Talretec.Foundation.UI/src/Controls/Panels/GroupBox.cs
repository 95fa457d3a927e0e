/*
 * Builds a captioned group whose content is a DockPanel: a one-pixel separator line is docked on
 * the right and a StackPanel holding the child widgets fills the rest. All native parts are
 * created together on the first GetImpl call, which is why properties call GetImpl before touching
 * partItems or partSeparator. Children are kept in a list in the same order as the StackPanel's
 * children, and adding one raises no event. Update skips the children while the group is not
 * shown, and Dispose disposes each of them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// A captioned group of widgets in a toolbox, laid out in a row or a column, with an
    /// optional separator line after it.
    /// </summary>
    public class GroupBox : Panel, IWidgetCollection
    {
        /// <summary>
        /// Root element returned by GetNativeImpl; also holds the caption part.
        /// </summary>
        private GroupBoxImpl impl;
        /// <summary>
        /// Its Orientation is what Vert reads and writes; horizontal as created.
        /// </summary>
        private StackPanel partItems;
        /// <summary>
        /// Collapsed as created; HasSeparator switches it between Visible and Collapsed.
        /// </summary>
        private System.Windows.Controls.Border partSeparator;
        private readonly List<Widget> children = new List<Widget>();
        private bool disposed;

        public GroupBox(Engine engine)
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

        public string Caption
        {
            get { return GetImpl().Caption; }
            // Null is stored as an empty caption; null or empty collapses the caption part,
            // anything else shows it.
            set { GetImpl().Caption = value ?? string.Empty; GetImpl().PartCaption.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; }
        }

        public bool Vert
        {
            get { GetImpl(); return this.partItems.Orientation == Orientation.Vertical; }
            set { GetImpl(); this.partItems.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public bool HasSeparator
        {
            get { GetImpl(); return this.partSeparator.Visibility == System.Windows.Visibility.Visible; }
            set { GetImpl(); this.partSeparator.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// A small group uses the small font for its caption.
        /// </summary>
        public bool Small
        {
            // PartCaption must be a TextBlock, or the cast throws. Example: with a message font
            // size of 12, setting true gives 10, and reading then compares 10 < 12 and returns
            // true.
            get { return ((TextBlock)GetImpl().PartCaption).FontSize < SystemFonts.MessageFontSize; }
            set { ((TextBlock)GetImpl().PartCaption).FontSize = value ? SystemFonts.MessageFontSize - 2 : SystemFonts.MessageFontSize; }
        }

        /// <summary>
        /// Radios inside a radio owner form one group.
        /// </summary>
        public bool IsRadioOwner { get; set; }

        public override void Add(ITalretecWidget widget)
        {
            Widget child = widget as Widget;
            if (child == null) return;
            child.Parent = this;
            this.children.Add(child);
            // Called only so that partItems exists before it is used.
            GetImpl();
            this.partItems.Children.Add(child.GetNativeImpl());
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            // Base Update still runs, but hidden or collapsed groups do not pass the update to
            // their children.
            if (this.Visibility != AttrType.Visibility.Show) return;
            // A snapshot, so a child's Update can change children safely.
            foreach (Widget child in this.children.ToArray())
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
                // Native elements are removed first, then each widget is disposed and the list
                // emptied.
                if (this.partItems != null) this.partItems.Children.Clear();
                foreach (Widget child in this.children) child.Dispose();
                this.children.Clear();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private GroupBoxImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.partSeparator = new System.Windows.Controls.Border() { BorderThickness = new Thickness(1, 0, 0, 0), BorderBrush = SystemColors.ControlDarkBrush, Margin = new Thickness(3, 2, 0, 2), Visibility = System.Windows.Visibility.Collapsed };
                this.partItems = new StackPanel() { Orientation = Orientation.Horizontal };
                DockPanel content = new DockPanel();
                DockPanel.SetDock(this.partSeparator, Dock.Right);
                // The separator must be added before partItems: a DockPanel stretches its last
                // child over the remaining space, so partItems fills and the separator keeps the
                // right edge.
                content.Children.Add(this.partSeparator);
                content.Children.Add(this.partItems);
                this.impl = new GroupBoxImpl() { Content = content };
                // The caption stays hidden until Caption gets a non-empty value.
                this.impl.PartCaption.Visibility = System.Windows.Visibility.Collapsed;
            }
            return this.impl;
        }
    }
}
