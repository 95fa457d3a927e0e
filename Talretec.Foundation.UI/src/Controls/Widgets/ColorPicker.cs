/*
 * Builds a stack of two ten-column grids of 16-pixel swatch buttons: the palette, filled with the
 * built-in colours on first use, and the row of recent colours. Each swatch keeps its ColorInfo in
 * Tag. Fill rebuilds a grid's buttons and their click handlers, and Paint colours them again from
 * Tag.ArgbValue, so a scheme change needs only a repaint. A click copies the swatch's ColorInfo
 * into CurrentColor and then, unless IsEventLock is set, runs the command and raises
 * CurrentColorChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A palette of colour swatches (the default palette, or the document scheme's colours) with
    /// a row of recently used colours. Picking one sets CurrentColor, runs the command and raises
    /// CurrentColorChanged.
    /// </summary>
    public class ColorPicker : Widget
    {
        /// <summary>
        /// Twenty colours, which fill two rows of the ten-column palette grid.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Colors.Black, Colors.DimGray, Colors.Gray, Colors.Silver, Colors.White,
            Colors.DarkRed, Colors.Red, Colors.Orange, Colors.Yellow, Colors.LightYellow,
            Colors.DarkGreen, Colors.Green, Colors.LimeGreen, Colors.Teal, Colors.Turquoise,
            Colors.Navy, Colors.Blue, Colors.SkyBlue, Colors.Purple, Colors.Violet,
        };

        private StackPanel impl;
        private UniformGrid partPalette;
        private UniformGrid partRecent;
        private ColorInfo currentColor;
        private ColorScheme colorScheme;
        private List<ColorInfo> recentColors;
        private EventHandler currentColorChanged;
        private bool disposed;

        public ColorPicker(Engine engine)
            : base(engine)
        {
        }

        public ColorInfo CurrentColor
        {
            get { return this.currentColor; }
            // Assigning only stores the value; it marks no swatch and raises no event.
            set { this.currentColor = value; }
        }

        /// <summary>
        /// The document's colour scheme; scheme swatches are drawn in its colours.
        /// </summary>
        public ColorScheme ColorScheme
        {
            get { return this.colorScheme; }
            set
            {
                this.colorScheme = value;
                // GetImpl runs first so the palette grid exists. Only scheme swatches take the new
                // scheme, and their ColorInfo objects are changed in place, including any that
                // were passed to SetDefaultPaletteColors. Fixed colours are repainted unchanged.
                GetImpl();
                foreach (FrameworkElement swatch in this.partPalette.Children)
                {
                    ColorInfo info = (ColorInfo)swatch.Tag;
                    if (info.Type == ColorInfoType.ColorSchemeStyle) info.ColorSchemeRef = value;
                }
                // Only the palette is repainted; scheme entries in the recent row keep their own
                // ColorSchemeRef.
                Paint(this.partPalette);
            }
        }

        /// <summary>
        /// The colours used last, shown in their own row.
        /// </summary>
        public List<ColorInfo> RecentColors
        {
            get { return this.recentColors; }
            set
            {
                this.recentColors = value;
                GetImpl();
                // A null list shows an empty row, but the field stays null.
                Fill(this.partRecent, value ?? new List<ColorInfo>());
            }
        }

        public event EventHandler CurrentColorChanged
        {
            add { this.currentColorChanged += value; }
            remove { this.currentColorChanged -= value; }
        }

        /// <summary>
        /// Replaces the palette with these colours; scheme colours are resolved in colorScheme
        /// (or in ColorScheme when it is null).
        /// </summary>
        public void SetDefaultPaletteColors(ColorInfo[] colors, ColorScheme colorScheme = null)
        {
            GetImpl();
            List<ColorInfo> palette = new List<ColorInfo>();
            // A null array gives an empty palette and null entries are skipped. A scheme colour
            // with no scheme, passed without colorScheme, takes the picker's ColorScheme; if that
            // is null too, it paints black.
            foreach (ColorInfo color in colors ?? new ColorInfo[0])
            {
                if (color == null) continue;
                if (color.Type == ColorInfoType.ColorSchemeStyle && color.ColorSchemeRef == null)
                {
                    color.ColorSchemeRef = colorScheme ?? this.colorScheme;
                }
                palette.Add(color);
            }
            Fill(this.partPalette, palette);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                // Emptying both grids through Fill detaches every swatch's Click handler; this is
                // skipped when the grids were never built.
                Fill(this.partPalette, new List<ColorInfo>());
                Fill(this.partRecent, new List<ColorInfo>());
                this.currentColorChanged = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void swatch_Click(object sender, RoutedEventArgs e)
        {
            // A copy, so later scheme changes made to the swatch's ColorInfo do not reach
            // CurrentColor, though the ColorEffect object is still shared. CurrentColor changes
            // even while events are locked.
            this.currentColor = new ColorInfo((ColorInfo)((FrameworkElement)sender).Tag);
            if (this.IsEventLock) return;

            RunCommand();
            if (this.currentColorChanged != null)
            {
                this.currentColorChanged(this, EventArgs.Empty);
            }
        }

        private void Fill(UniformGrid grid, IList<ColorInfo> colors)
        {
            // Handlers are removed before Clear so the dropped buttons no longer call into this
            // picker; the cast holds because only Fill adds children.
            foreach (UIElement child in grid.Children)
            {
                ((System.Windows.Controls.Button)child).Click -= swatch_Click;
            }
            grid.Children.Clear();
            foreach (ColorInfo color in colors)
            {
                System.Windows.Controls.Button swatch = new System.Windows.Controls.Button() { Width = 16, Height = 16, Margin = new Thickness(1), Tag = color };
                swatch.Click += swatch_Click;
                grid.Children.Add(swatch);
            }
            Paint(grid);
        }

        private static void Paint(UniformGrid grid)
        {
            foreach (System.Windows.Controls.Button swatch in grid.Children)
            {
                Color color = ((ColorInfo)swatch.Tag).ArgbValue;
                swatch.Background = new SolidColorBrush(color);
                // The tooltip is the colour's own string form, such as #FFFF0000 for red.
                swatch.ToolTip = color.ToString();
            }
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                // Both grids are created here, which is why ColorScheme, RecentColors and
                // SetDefaultPaletteColors call GetImpl before touching them.
                this.partPalette = new UniformGrid() { Columns = 10 };
                // The top margin of 4 separates the recent row from the palette.
                this.partRecent = new UniformGrid() { Columns = 10, Margin = new Thickness(0, 4, 0, 0) };
                this.impl = new StackPanel();
                this.impl.Children.Add(this.partPalette);
                this.impl.Children.Add(this.partRecent);
                List<ColorInfo> palette = new List<ColorInfo>();
                foreach (Color color in Palette) palette.Add(new ColorInfo(color));
                Fill(this.partPalette, palette);
            }
            return this.impl;
        }
    }
}
