using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A button that shows a colour: a bar under its image, or its whole face with IsColorFill.
    /// Its submenu usually holds a ColorPicker that sets the colour.
    /// </summary>
    public class ColorButton : Button
    {
        private ColorInfo colorInfo;
        private bool isColorFill;
        private bool isDontCare;

        public ColorButton(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The colour shown; null shows none.
        /// </summary>
        public ColorInfo ColorInfo
        {
            get { return this.colorInfo; }
            set { this.colorInfo = value; ShowColor(); }
        }

        public bool IsColorFill
        {
            get { return this.isColorFill; }
            set { this.isColorFill = value; ShowColor(); }
        }

        /// <summary>
        /// While set, no single colour is shown (the selection has several).
        /// </summary>
        public bool IsDontCare
        {
            get { return this.isDontCare; }
            set { this.isDontCare = value; ShowColor(); }
        }

        public override Image Image
        {
            get { return base.Image; }
            set { base.Image = value; ShowColor(); }
        }

        private void ShowColor()
        {
            MenuItem impl = GetImpl();
            Brush brush = this.colorInfo != null && this.isDontCare == false ? new SolidColorBrush(this.colorInfo.ArgbValue) : null;
            if (this.isColorFill)
            {
                if (brush != null) impl.Background = brush; else impl.ClearValue(Control.BackgroundProperty);
                return;
            }

            StackPanel icon = new StackPanel();
            if (this.Image != null && this.Image.Source != null)
            {
                double size = this.IsSmallImage ? 16 : 32;
                icon.Children.Add(new System.Windows.Controls.Image() { Source = this.Image.Source, Width = size, Height = size });
            }
            icon.Children.Add(new Rectangle() { Height = 4, MinWidth = 16, Fill = brush, HorizontalAlignment = HorizontalAlignment.Stretch });
            impl.Icon = icon;
        }
    }
}
