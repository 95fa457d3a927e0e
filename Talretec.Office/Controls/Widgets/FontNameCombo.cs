using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Office.Controls.Manager;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// The font name combo: an incremental-search combo of FontData items with the icon of the
    /// current font's type in front of the box.
    /// </summary>
    public class FontNameCombo : IncSearchCombo
    {
        /// <summary>
        /// The strip of font-type icons used when the items' data source has none.
        /// </summary>
        private const string TypeImageSource = "dlg_font_type.png";
        private const int TypeImageWidth = 15;
        private const int TypeImageHeight = 14;

        private DockPanel impl;
        private System.Windows.Controls.Image typeIcon;
        private DataSource typeImages;
        private bool disposed;

        public FontNameCombo(Engine engine, DataSource dataSource = null)
            : base(engine, dataSource)
        {
        }

        public static new FontNameCombo Create(Engine engine)
        {
            FontNameCombo combo = new FontNameCombo(engine);
            combo.Init();
            return combo;
        }

        #region Properties

        /// <summary>
        /// Whether the list of fonts is open.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return ((ComboBox)GetComboImpl()).IsDropDownOpen; }
            set { ((ComboBox)GetComboImpl()).IsDropDownOpen = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The font at the index; null out of range or when the item is no FontData.
        /// </summary>
        public FontData GetAt(int index)
        {
            return GetItemAt(index) as FontData;
        }

        /// <summary>
        /// Shows the index-th font-type icon (of the items' image strip, else of the font-type
        /// strip) in front of the box; a negative index or a missing icon hides it.
        /// </summary>
        public void SetTypeIcon(int index)
        {
            GetImpl();
            Talretec.Controls.Image image = GetTypeImage(index);
            if (image == null || image.Source == null)
            {
                this.typeIcon.Source = null;
                this.typeIcon.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            this.typeIcon.Source = image.Source;
            this.typeIcon.Visibility = System.Windows.Visibility.Visible;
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
                    this.impl.Children.Clear();
                }
                if (this.typeImages != null)
                {
                    this.typeImages.Dispose();
                    this.typeImages = null;
                }
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private Talretec.Controls.Image GetTypeImage(int index)
        {
            if (index < 0)
            {
                return null;
            }

            Talretec.Controls.Image image = this.ItemsSource != null ? this.ItemsSource.GetImage(index) : null;
            if (image == null)
            {
                if (this.typeImages == null)
                {
                    this.typeImages = new DataSource(this.Engine) { ImageSource = TypeImageSource, ItemWidth = TypeImageWidth, ItemHeight = TypeImageHeight };
                }
                image = this.typeImages.GetImage(index);
            }
            return image;
        }

        private DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.typeIcon = new System.Windows.Controls.Image()
                {
                    Width = TypeImageWidth,
                    Height = TypeImageHeight,
                    Margin = new Thickness(0, 0, 2, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Visibility = System.Windows.Visibility.Collapsed,
                };
                DockPanel.SetDock(this.typeIcon, Dock.Left);
                this.impl = new DockPanel() { LastChildFill = true };
                this.impl.Children.Add(this.typeIcon);
                this.impl.Children.Add(GetComboImpl());
            }
            return this.impl;
        }

        #endregion
    }
}
