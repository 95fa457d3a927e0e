/*
 * Lays out an image and a TextBlock side by side in a horizontal StackPanel. It exposes the
 * TextBlock's text, width, wrapping, colour, weight and alignment as widget properties. GetImpl
 * builds the panel and both parts once, and every accessor calls it first, so any property can be
 * set before the native element is requested.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A caption with an optional image in front of it.
    /// </summary>
    public class Label : Widget, ITalretecTextable
    {
        private StackPanel impl;
        private System.Windows.Controls.Image partImage;
        private TextBlock partCaption;
        private Image image;

        public Label(Engine engine)
            : base(engine)
        {
        }

        public static Label Create(Engine engine)
        {
            // Pairs construction with Init, so callers get a ready widget in one step.
            Label label = new Label(engine);
            label.Init();
            return label;
        }

        public string Caption
        {
            get { GetImpl(); return this.partCaption.Text; }
            // Null shows as empty text; the caption also feeds AutomationInfo.
            set { GetImpl(); this.partCaption.Text = value ?? string.Empty; AutomationInfo = value; }
        }

        /// <summary>
        /// Lets code that works through ITalretecTextable read and write the caption.
        /// </summary>
        string ITalretecTextable.Text
        {
            get { return this.Caption; }
            set { this.Caption = value; }
        }

        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                GetImpl();
                this.partImage.Source = value != null ? value.Source : null;
                // Visibility follows the Image object, not its Source. An Image without a source
                // keeps an empty but visible slot with its 4-pixel margin.
                this.partImage.Visibility = value != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public bool CaptionVisibility
        {
            get { GetImpl(); return this.partCaption.Visibility == System.Windows.Visibility.Visible; }
            set { GetImpl(); this.partCaption.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        /// <summary>
        /// The width the label takes when the layout gives it none; null lets it size to its text.
        /// </summary>
        public double? DefaultWidth
        {
            // NaN is WPF's automatic width; it reads back as null, and null is written as NaN.
            get { GetImpl(); return double.IsNaN(this.partCaption.Width) ? (double?)null : this.partCaption.Width; }
            set { GetImpl(); this.partCaption.Width = value.HasValue ? value.Value : double.NaN; }
        }

        public bool Multiline
        {
            get { GetImpl(); return this.partCaption.TextWrapping == TextWrapping.Wrap; }
            set { GetImpl(); this.partCaption.TextWrapping = value ? TextWrapping.Wrap : TextWrapping.NoWrap; }
        }

        public Color FontColor
        {
            // A foreground that is not a solid colour reads back as black.
            get { GetImpl(); SolidColorBrush brush = this.partCaption.Foreground as SolidColorBrush; return brush != null ? brush.Color : Colors.Black; }
            set { GetImpl(); this.partCaption.Foreground = new SolidColorBrush(value); }
        }

        public FontWeight FontWeight
        {
            get { GetImpl(); return this.partCaption.FontWeight; }
            set { GetImpl(); this.partCaption.FontWeight = value; }
        }

        public TextAlignment TextAlign
        {
            get { GetImpl(); return this.partCaption.TextAlignment; }
            set { GetImpl(); this.partCaption.TextAlignment = value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                // The image starts collapsed, so a label with no image takes no room for it; the
                // 4-pixel right margin separates an image from the caption.
                this.partImage = new System.Windows.Controls.Image() { Visibility = System.Windows.Visibility.Collapsed, Margin = new Thickness(0, 0, 4, 0) };
                this.partCaption = new TextBlock() { VerticalAlignment = VerticalAlignment.Center };
                this.impl = new StackPanel() { Orientation = Orientation.Horizontal };
                this.impl.Children.Add(this.partImage);
                this.impl.Children.Add(this.partCaption);
            }
            return this.impl;
        }
    }
}
