/*
 * Builds a TextBlock holding one WPF Hyperlink, whose inlines are an optional image container
 * followed by a Run with the caption. A click on the link goes to partLink_Click. That handler
 * does nothing while IsEventLock is set; otherwise it runs the command and then notifies
 * Commanding subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// An underlined link text; a click runs the command and raises Commanding.
    /// </summary>
    public class Hyperlink : Widget
    {
        private TextBlock impl;
        private System.Windows.Documents.Hyperlink partLink;
        private Run partText;
        private Image image;
        /// <summary>
        /// Backing delegate for Commanding, kept as a field so Dispose can drop every subscriber at
        /// once.
        /// </summary>
        private EventHandler commanding;
        private bool disposed;

        public Hyperlink(Engine engine)
            : base(engine)
        {
        }

        public string Caption
        {
            get { GetImpl(); return this.partText.Text; }
            // Null shows as empty text, while the value as given goes to AutomationInfo.
            set { GetImpl(); this.partText.Text = value ?? string.Empty; AutomationInfo = value; }
        }

        /// <summary>
        /// An image shown in front of the text.
        /// </summary>
        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                GetImpl();
                // An earlier image is always the first inline, so it is removed before a new one
                // goes in. A null image, or one without a Source, leaves only the link text.
                if (this.partLink.Inlines.FirstInline is InlineUIContainer) this.partLink.Inlines.Remove(this.partLink.Inlines.FirstInline);
                if (value != null && value.Source != null)
                {
                    // The image is fixed at 16 by 16 and placed before the Run, ahead of the
                    // caption.
                    this.partLink.Inlines.InsertBefore(this.partText, new InlineUIContainer(new System.Windows.Controls.Image() { Source = value.Source, Width = 16, Height = 16 }));
                }
            }
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.partLink != null)
            {
                this.partLink.Click -= partLink_Click;
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void partLink_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsEventLock) return;
            RunCommand();
            // Subscribers hear of the click after the command has run.
            if (this.commanding != null) this.commanding(this, EventArgs.Empty);
        }

        private TextBlock GetImpl()
        {
            if (this.impl == null)
            {
                this.partText = new Run();
                this.partLink = new System.Windows.Documents.Hyperlink(this.partText);
                this.partLink.Click += partLink_Click;
                this.impl = new TextBlock(this.partLink);
            }
            return this.impl;
        }
    }
}
