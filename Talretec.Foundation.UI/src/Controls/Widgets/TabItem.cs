/*
 * Builds one native tab page. Its header is a horizontal stack of a 16-pixel image and a caption,
 * and its content is the native element of an owned Panel. The page listens to its own Selected
 * and Unselected routed events, so ShowImage can swap between Image and SelectedImage as the page
 * gains or loses selection. Setting Panel disposes any different panel held before, and Dispose
 * relies on that to release the content.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// One page of a Tab: a header with caption and image, and the panel shown as its content.
    /// </summary>
    public class TabItem : Widget
    {
        private System.Windows.Controls.TabItem impl;
        private System.Windows.Controls.Image partImage;
        private TextBlock partCaption;
        private Image image;
        private Panels.Panel panel;
        private bool disposed;

        public TabItem(Engine engine)
            : base(engine)
        {
        }

        public string Caption
        {
            // Reading or writing Caption builds the header first; null is shown as empty text,
            // while AutomationInfo receives the value as given.
            get { GetImpl(); return this.partCaption.Text; }
            set { GetImpl(); this.partCaption.Text = value ?? string.Empty; AutomationInfo = value; }
        }

        public Image Image
        {
            get { return this.image; }
            set { this.image = value; ShowImage(); }
        }

        /// <summary>
        /// The image shown while the page is selected; without one the normal image is kept.
        /// </summary>
        public Image SelectedImage { get; set; }

        /// <summary>
        /// The help topic of the page, used by the dialog's help button.
        /// </summary>
        public string Help { get; set; }

        public Panels.Panel Panel
        {
            get { return this.panel; }
            set
            {
                // The old panel is disposed only when a different one replaces it, so setting the
                // same panel again keeps it alive.
                if (this.panel != null && this.panel != value)
                {
                    this.panel.Dispose();
                }
                this.panel = value;
                if (value != null)
                {
                    value.Parent = this;
                }
                // Null leaves the page without content.
                GetImpl().Content = value != null ? value.GetNativeImpl() : null;
            }
        }

        public bool IsSelected
        {
            get { return GetImpl().IsSelected; }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.panel == null) return null;
            // The panel itself is matched before its descendants.
            if (this.panel.Id == id) return this.panel;
            return this.panel.Find(id, descendant);
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            // Only the selected page forwards updates to its panel, so hidden pages skip that
            // work.
            if (this.panel != null && GetImpl().IsSelected)
            {
                this.panel.Update(flag);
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
                    // RemoveHandler matches delegates by method and target, so a new delegate for
                    // the same method removes the one added in GetImpl.
                    this.impl.RemoveHandler(System.Windows.Controls.Primitives.Selector.SelectedEvent, new RoutedEventHandler(impl_SelectedChanged));
                    this.impl.RemoveHandler(System.Windows.Controls.Primitives.Selector.UnselectedEvent, new RoutedEventHandler(impl_SelectedChanged));
                }
                // Goes through the Panel setter, which disposes the panel.
                this.Panel = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_SelectedChanged(object sender, RoutedEventArgs e)
        {
            // Selected and Unselected also bubble up from selectors inside the page content; only
            // events raised by this page itself change the image.
            if (e.OriginalSource == sender)
            {
                ShowImage();
            }
        }

        private void ShowImage()
        {
            GetImpl();
            // SelectedImage is used only while the page is selected and one is set; otherwise
            // Image is shown.
            Image shown = GetImpl().IsSelected && this.SelectedImage != null ? this.SelectedImage : this.image;
            this.partImage.Source = shown != null ? shown.Source : null;
            // The image is collapsed when there is none, so its right margin leaves no gap before
            // the caption.
            this.partImage.Visibility = shown != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        internal System.Windows.Controls.TabItem GetImpl()
        {
            if (this.impl == null)
            {
                // Starts collapsed until ShowImage has an image to show.
                this.partImage = new System.Windows.Controls.Image() { Width = 16, Height = 16, Visibility = System.Windows.Visibility.Collapsed, Margin = new Thickness(0, 0, 4, 0) };
                this.partCaption = new TextBlock() { VerticalAlignment = VerticalAlignment.Center };
                StackPanel header = new StackPanel() { Orientation = Orientation.Horizontal };
                header.Children.Add(this.partImage);
                header.Children.Add(this.partCaption);
                this.impl = new System.Windows.Controls.TabItem() { Header = header };
                this.impl.AddHandler(System.Windows.Controls.Primitives.Selector.SelectedEvent, new RoutedEventHandler(impl_SelectedChanged));
                this.impl.AddHandler(System.Windows.Controls.Primitives.Selector.UnselectedEvent, new RoutedEventHandler(impl_SelectedChanged));
            }
            return this.impl;
        }
    }
}
