/*
 * A tooltip that stacks four parts: a bold caption, a description wrapped at 300 units, an image
 * and a help text line. Each setter writes straight into its part and then calls UpdateParts,
 * which collapses any part with nothing to show, so the tooltip only takes room for filled parts.
 * Load attaches the tooltip to a widget element as its ToolTip and placement target. Dispose
 * detaches it from that element if the element still points to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 위젯의 도움말 풍선: 제목, 설명, 도움말 그림과 도움말 안내 글
    /// </summary>
    public class HelpToolTip : ToolTip, IDisposable
    {
        private readonly TextBlock partCaption = new TextBlock();
        private readonly TextBlock partDescription = new TextBlock();
        private readonly System.Windows.Controls.Image partImage = new System.Windows.Controls.Image();
        private readonly TextBlock partHelpText = new TextBlock();
        private Image helpImage;
        private FrameworkElement target;
        private bool disposed = false;

        public HelpToolTip(Engine engine)
        {
            this.Engine = engine;
            this.partCaption.FontWeight = FontWeights.Bold;
            this.partDescription.TextWrapping = TextWrapping.Wrap;
            this.partDescription.MaxWidth = 300;
            StackPanel panel = new StackPanel();
            panel.Children.Add(this.partCaption);
            panel.Children.Add(this.partDescription);
            panel.Children.Add(this.partImage);
            panel.Children.Add(this.partHelpText);
            this.Content = panel;
            // All texts are empty and the image has no source yet, so every part starts collapsed.
            this.UpdateParts();
        }

        public Engine Engine { get; private set; }

        public string Caption
        {
            get { return this.partCaption.Text; }
            set { this.partCaption.Text = value; this.UpdateParts(); }
        }

        public string Description
        {
            get { return this.partDescription.Text; }
            set { this.partDescription.Text = value; this.UpdateParts(); }
        }

        public Image HelpImage
        {
            get { return this.helpImage; }
            set
            {
                this.helpImage = value;
                // Only the bitmap of the framework image is shown, while the object itself is kept
                // for the getter; a null image clears the bitmap and collapses the part.
                this.partImage.Source = (value != null) ? value.Source : null;
                this.UpdateParts();
            }
        }

        /// <summary>
        /// 도움말을 열 주소. 있으면 안내 글(HelpText)을 보인다.
        /// </summary>
        public string HelpUrl { get; set; }

        public string HelpText
        {
            get { return this.partHelpText.Text; }
            set { this.partHelpText.Text = value; this.UpdateParts(); }
        }

        public ContainerType ContainerType { get; private set; }

        /// <summary>
        /// 위젯 요소의 풍선 도움말로 붙인다.
        /// </summary>
        public void Load(FrameworkElement element, ContainerType containerType)
        {
            this.ContainerType = containerType;
            this.target = element;
            // With a null element the container type and a null target are recorded, and nothing
            // is attached.
            if (element == null)
                return;
            this.PlacementTarget = element;
            element.ToolTip = this;
            this.UpdateParts();
        }

        private void UpdateParts()
        {
            this.partCaption.Visibility = string.IsNullOrEmpty(this.partCaption.Text) ? Visibility.Collapsed : Visibility.Visible;
            this.partDescription.Visibility = string.IsNullOrEmpty(this.partDescription.Text) ? Visibility.Collapsed : Visibility.Visible;
            this.partImage.Visibility = (this.partImage.Source == null) ? Visibility.Collapsed : Visibility.Visible;
            // Help text shows only when both HelpUrl and HelpText are set; setting HelpUrl does
            // not call this method, so a new address takes effect at the next setter call or Load.
            this.partHelpText.Visibility = (string.IsNullOrEmpty(this.HelpUrl) || string.IsNullOrEmpty(this.partHelpText.Text)) ? Visibility.Collapsed : Visibility.Visible;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.IsOpen = false;
            // The element's ToolTip is cleared only while it still points here, so a tooltip
            // assigned to the element later is left alone.
            if (this.target != null && this.target.ToolTip == this)
                this.target.ToolTip = null;
            this.target = null;
            this.helpImage = null;
            this.partImage.Source = null;
            this.Engine = null;
        }
    }
}
