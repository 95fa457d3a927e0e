using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A command button: in a toolbox it shows its image over or beside its caption, in a
    /// submenu (ToMenuItem) it is a menu line. A click runs its command and raises Commanding.
    /// </summary>
    public class Button : MenuItemBase, ITalretecMenuItem
    {
        private bool isSmallImage;
        private bool disposed;

        public Button(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Creates a button with its native element ready.
        /// </summary>
        public static Button Create(Engine engine)
        {
            Button button = new Button(engine);
            button.Init();
            return button;
        }

        #region Properties

        public override Image Image
        {
            get { return base.Image; }
            set
            {
                base.Image = value;
                ApplyImageSize();
            }
        }

        /// <summary>
        /// Small images are drawn at 16 pixels, large ones at 32.
        /// </summary>
        public bool IsSmallImage
        {
            get { return this.isSmallImage; }
            set { this.isSmallImage = value; ApplyImageSize(); }
        }

        public bool CaptionVisibility
        {
            get { return GetImpl().Header != null; }
            set { GetImpl().Header = value ? (object)this.caption : null; }
        }

        private string caption;

        public override string Caption
        {
            get { return this.caption; }
            set { this.caption = value; base.Caption = value; }
        }

        public AttrType.HorizAlign CaptionHorizAlign
        {
            get
            {
                switch (GetImpl().HorizontalContentAlignment)
                {
                    case HorizontalAlignment.Center: return AttrType.HorizAlign.Center;
                    case HorizontalAlignment.Right: return AttrType.HorizAlign.Right;
                    case HorizontalAlignment.Left: return AttrType.HorizAlign.Left;
                    default: return AttrType.HorizAlign.None;
                }
            }
            set
            {
                GetImpl().HorizontalContentAlignment = value == AttrType.HorizAlign.Center ? HorizontalAlignment.Center
                    : value == AttrType.HorizAlign.Right ? HorizontalAlignment.Right
                    : value == AttrType.HorizAlign.Left ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
            }
        }

        public string ToolTip
        {
            get { return GetImpl().ToolTip as string; }
            set { GetImpl().ToolTip = value; }
        }

        public ButtonStyle ButtonStyle { get; set; }

        public bool? BorderVisibility
        {
            get { return GetImpl().BorderThickness.Left > 0; }
            set { GetImpl().BorderThickness = new Thickness(value == true ? 1 : 0); }
        }

        /// <summary>
        /// Adds "..." to the caption, for a button that opens a dialog.
        /// </summary>
        public bool IsElipsis
        {
            get { return GetImpl().Header is string && ((string)GetImpl().Header).EndsWith("..."); }
            set { GetImpl().Header = value ? this.caption + "..." : this.caption; }
        }

        public bool IsGroup { get; set; }

        public bool IsCommandChangeable { get; set; }

        public bool IsAutoPopupEnabled { get; set; }

        public bool IsFloatingPopup { get; set; }

        public ResizeType SubmenuResizeType { get; set; }

        /// <summary>
        /// How many holders share the button (add-ins hand it out).
        /// </summary>
        public int RefCount { get; set; }

        public bool IsMouseOver
        {
            get { return GetImpl().IsMouseOver; }
        }

        public Thickness Padding
        {
            get { return GetImpl().Padding; }
            set { GetImpl().Padding = value; }
        }

        /// <summary>
        /// The template that draws the button.
        /// </summary>
        public ControlTemplate ControlTemplate
        {
            get { return GetImpl().Template; }
            set { GetImpl().Template = value; }
        }

        /// <summary>
        /// The colour of the caption.
        /// </summary>
        public Color FontColor
        {
            get { SolidColorBrush brush = GetImpl().Foreground as SolidColorBrush; return brush != null ? brush.Color : Colors.Black; }
            set { GetImpl().Foreground = new SolidColorBrush(value); }
        }

        public FontWeight FontWeight
        {
            get { return GetImpl().FontWeight; }
            set { GetImpl().FontWeight = value; }
        }

        /// <summary>
        /// While set, the submenu is measured again from its content each time it opens,
        /// dropping the size it had.
        /// </summary>
        public bool IsClearedForMeasure { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the button as a toolbox button again.
        /// </summary>
        public void ToButton()
        {
            if (this.ContainerType == ContainerType.Submenu)
            {
                this.ContainerType = ContainerType.None;
            }
            GetImpl().HorizontalContentAlignment = HorizontalAlignment.Center;
        }

        /// <summary>
        /// Shows the button as a menu line (image and caption in a row).
        /// </summary>
        public ITalretecMenuItem ToMenuItem()
        {
            this.ContainerType = ContainerType.Submenu;
            GetImpl().HorizontalContentAlignment = HorizontalAlignment.Left;
            return this;
        }

        public void Add(Widget item)
        {
            Add(item, null);
        }

        public void Add(ITalretecMenuItem item)
        {
            Add(item as Widget, null);
        }

        public void Add(string caption)
        {
            Add(caption, string.Empty, null);
        }

        public void Remove(string item)
        {
            for (int i = 0; i < this.Children.Count; i++)
            {
                MenuItemBase child = this.Children[i] as MenuItemBase;
                if (child != null && child.Caption == item)
                {
                    RemoveAt(i);
                    return;
                }
            }
        }

        public void Remove(int index)
        {
            RemoveAt(index);
        }

        /// <summary>
        /// Moves the focus to the first submenu item.
        /// </summary>
        public void FocusFirstSubmenu()
        {
            EnsureChildren();
            if (this.Children.Count > 0)
            {
                this.Children[0].Focus();
            }
        }

        public void Add(Button item)
        {
            Add(item, null);
        }

        /// <summary>
        /// Where the submenu popup opens relative to the button.
        /// </summary>
        public void SetPopupPlacementMode(PlacementMode mode)
        {
            this.popupPlacement = mode;
            ApplyPopupPlacement();
        }

        /// <summary>
        /// Measures the submenu height again from its content (its items changed).
        /// </summary>
        public void ResetHeightMeasure()
        {
            FrameworkElement content = GetSubmenuContent();
            if (content != null)
            {
                content.Height = double.NaN;
                content.InvalidateMeasure();
            }
            GetImpl().InvalidateMeasure();
        }

        /// <summary>
        /// Measures the submenu size again from its content (its items changed).
        /// </summary>
        public void ResetMeasure()
        {
            FrameworkElement content = GetSubmenuContent();
            PopupBorder border = content as PopupBorder;
            if (border != null)
            {
                border.IsDefaultMeasured = true;
            }
            else if (content != null)
            {
                content.Width = double.NaN;
                content.Height = double.NaN;
                content.InvalidateMeasure();
            }
            GetImpl().InvalidateMeasure();
        }

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        public string GetCaption()
        {
            return this.Caption;
        }

        public void SetImage(ITalretecImage image)
        {
            this.Image = image as Image;
        }

        public ITalretecImage GetImage()
        {
            return this.Image;
        }

        protected override MenuItemBaseImpl CreateImpl()
        {
            return new ButtonImpl();
        }

        /// <summary>
        /// A Combo-style button only opens its submenu; the others run their command.
        /// </summary>
        protected override void OnClick()
        {
            if (this.ButtonStyle == ButtonStyle.Combo && this.HasSubmenu)
            {
                this.IsSubmenuOpen = !this.IsSubmenuOpen;
                return;
            }
            base.OnClick();
        }

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            ApplyPopupPlacement();
            if (this.IsClearedForMeasure)
            {
                ResetMeasure();
            }
            base.OnSubmenuOpened(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            base.Dispose(disposing);
            this.disposed = true;
        }

        private PlacementMode? popupPlacement;

        /// <summary>
        /// The popup of the submenu, from the menu item template.
        /// </summary>
        private Popup GetSubmenuPopup()
        {
            MenuItem impl = GetImpl();
            impl.ApplyTemplate();
            return impl.Template != null ? impl.Template.FindName("PART_Popup", impl) as Popup : null;
        }

        private FrameworkElement GetSubmenuContent()
        {
            Popup popup = GetSubmenuPopup();
            return popup != null ? popup.Child as FrameworkElement : null;
        }

        private void ApplyPopupPlacement()
        {
            Popup popup = this.popupPlacement.HasValue ? GetSubmenuPopup() : null;
            if (popup != null)
            {
                popup.Placement = this.popupPlacement.Value;
            }
        }

        private void ApplyImageSize()
        {
            System.Windows.Controls.Image icon = GetImpl().Icon as System.Windows.Controls.Image;
            if (icon != null)
            {
                icon.Width = icon.Height = this.isSmallImage || this.ContainerType == ContainerType.Submenu ? 16 : 32;
            }
        }

        #endregion

        #region ITalretecSelectEditable

        object ITalretecCommanding.BindTag { get; set; }

        /// <summary>
        /// The index of the checked submenu item, or -1.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                for (int i = 0; i < this.Children.Count; i++)
                {
                    MenuItemBase item = this.Children[i] as MenuItemBase;
                    if (item != null && item.IsChecked == true) return i;
                }
                return -1;
            }
            set
            {
                for (int i = 0; i < this.Children.Count; i++)
                {
                    MenuItemBase item = this.Children[i] as MenuItemBase;
                    if (item != null) item.IsChecked = i == value;
                }
            }
        }

        private ITalretecDataSource itemsSource;

        public ITalretecDataSource GetItemsSource()
        {
            return this.itemsSource;
        }

        /// <summary>
        /// Rebuilds the submenu with one line per data caption.
        /// </summary>
        public void SetItemsSource(ITalretecDataSource dataSource)
        {
            this.itemsSource = dataSource;
            Clear();
            if (dataSource == null) return;
            for (int i = 0; i < dataSource.Count; i++)
            {
                Add(dataSource[i].Caption);
            }
        }

        public ITalretecData GetItemAt(int index)
        {
            if (this.itemsSource == null || index < 0 || index >= this.itemsSource.Count) return null;
            return this.itemsSource[index];
        }

        #endregion
    }
}
