/*
 * Draws a small preview of a colour scheme: a mostly opaque background, a bold sample sentence, an
 * underlined hyperlink sample, an accent-coloured circle at the upper right and a row of six
 * accent swatches along the bottom. OnRender calls the draw helpers in that order, so later items
 * paint over earlier ones. Every helper except DrawColor takes its colours from GetBrush, which
 * maps a BrushType to a slot of ColorSchemeRef. IsDark swaps the dark and light slots used for
 * background and text and flips the swatch border colour. ColorSchemeRef must be set before the
 * widget renders, and the text comes from the engine's string manager.
 */
using System.Text;

using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Controls.Widget
{
    public class HslPreviewThemeColorSchemeWidget : OwnerDrawWidget
    {
        /// <summary>
        /// Roles a brush can play in the preview; GetBrush turns each role into a colour.
        /// </summary>
        private enum BrushType
        {
            Text,
            Hyperlink,
            Background,
            Ellipse,
            ColorRect,
        };

        /// <summary>
        /// False from the constructor; it picks which slots GetBrush uses for the background, text
        /// and swatch borders.
        /// </summary>
        public bool IsDark
        {
            get;
            set;
        }

        public ColorScheme ColorSchemeRef
        {
            get;
            set;
        }

        public HslPreviewThemeColorSchemeWidget(Engine engine) :
            base(engine)
        {
            IsDark = false;
        }

        protected override void OnRender(DrawingContext dc)
        {
            DrawBackground(dc);
            DrawText(dc);
            DrawHyperlink(dc);
            DrawEllipse(dc);

            // Walks the enum values from accent1 through accent6 inclusive, which depends on those
            // members being consecutive; GetDrawStyleRect uses the same offset from accent1 to
            // place each swatch.
            for (ColorSchemeStyle i = ColorSchemeStyle.accent1; i <= ColorSchemeStyle.accent6; ++i)
            {
                DrawColor(dc, i);
            }
        }

        private Brush GetBrush(BrushType type)
        {
            // White is only the fallback for a BrushType with no case; every current member has
            // one.
            Color color = Colors.White;

            switch (type)
            {
                // Dark mode pairs a dk2 background with lt1 text, and light mode pairs lt2 with
                // dk1, so the text tone is always the opposite of the background tone.
                case BrushType.Background:
                    {
                        if (IsDark)
                        {
                            color = ColorSchemeRef[ColorSchemeStyle.dk2];
                        }
                        else
                        {
                            color = ColorSchemeRef[ColorSchemeStyle.lt2];
                        }
                    }
                    break;
                case BrushType.Text:
                    {
                        if (IsDark)
                        {
                            color = ColorSchemeRef[ColorSchemeStyle.lt1];
                        }
                        else
                        {
                            color = ColorSchemeRef[ColorSchemeStyle.dk1];
                        }
                    }
                    break;
                case BrushType.Hyperlink:
                    {
                        color = ColorSchemeRef[ColorSchemeStyle.hlink];
                    }
                    break;
                case BrushType.Ellipse:
                    {
                        color = ColorSchemeRef[ColorSchemeStyle.accent1];
                    }
                    break;
                // Swatch borders are fixed, not taken from the scheme: white on the dark preview
                // and black on the light one.
                case BrushType.ColorRect:
                    {
                        if (IsDark)
                        {
                            color = Colors.White;
                        }
                        else
                        {
                            color = Colors.Black;
                        }
                    }
                    break;
            }

            // Each call returns a new brush, so the Opacity change in DrawBackground affects only
            // that one brush.
            return new SolidColorBrush(color);
        }

        private void DrawBackground(DrawingContext dc)
        {
            Brush brsh = GetBrush(BrushType.Background);
            // At 0.9 opacity, whatever lies under the widget shows faintly through the background.
            brsh.Opacity = 0.9;
            dc.DrawRectangle(brsh, null, Bounds);
        }

        private void DrawText(DrawingContext dc)
        {
            string text = Engine.StringManager.GetString("IDS_PreviewContent");
            // The culture is fixed to en-us and the flow to left-to-right, whatever the UI
            // language.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-us");
            FlowDirection flow = FlowDirection.LeftToRight;
            // The font family name is itself a string resource, so each language can supply its
            // own face.
            string strFont = Engine.StringManager.GetString("IDS_ColorSetGroupPickerDefaultFont");
            Typeface typeface = new Typeface(strFont);
            double emSize = 17.0;
            Brush brush = GetBrush(BrushType.Text);
            FormattedText formattedTxt = new FormattedText(text,
                culture,
                flow,
                typeface,
                emSize,
                brush);
            formattedTxt.SetFontWeight(FontWeights.Bold);
            // The text origin is the top-left of its layout box, 12 right and 14 down from the
            // corner of the bounds; the hyperlink sample below sits at 37 down, which leaves room
            // for this 17-unit bold line.
            Size padding = new Size(12, 14);
            Point pnt = new Point(Bounds.Left + padding.Width, Bounds.Top + padding.Height);
            dc.DrawText(formattedTxt, pnt);
        }

        private void DrawHyperlink(DrawingContext dc)
        {
            string text = Engine.StringManager.GetString("IDS_Hyperlink");
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-us");
            FlowDirection flow = FlowDirection.LeftToRight;
            string strFont = Engine.StringManager.GetString("IDS_ColorSetGroupPickerDefaultFont");
            Typeface typeface = new Typeface(strFont);
            double emSize = 12.0;
            Brush brush = GetBrush(BrushType.Hyperlink);
            TextDecoration obj = new TextDecoration();
            obj.Location = TextDecorationLocation.Underline;
            // PenOffset moves the underline 1 unit from its standard underline position.
            obj.PenOffset = 1;
            FormattedText formattedTxt = new FormattedText(text,
                culture,
                flow,
                typeface,
                emSize,
                brush);
            formattedTxt.SetTextDecorations(new TextDecorationCollection() { obj });
            Size padding = new Size(12, 37);
            Point pnt = new Point(Bounds.Left + padding.Width, Bounds.Top + padding.Height);
            dc.DrawText(formattedTxt, pnt);
        }

        private void DrawEllipse(DrawingContext dc)
        {
            double width = 19.0;
            double paddingX = 10.0;
            double paddingY = 14.0;
            Brush brush = GetBrush(BrushType.Ellipse);
            SolidColorBrush black = new SolidColorBrush(Colors.Black);
            black.Opacity = 0.5;
            Pen pen = new Pen(black, 1);
            // DrawEllipse takes a centre and two radii, so a radius of 19 makes a circle 38
            // across. Example: with bounds 200 wide starting at 0, the centre is (171, Top+33) and
            // the circle spans x 152 to 190, ending 10 from the right edge and starting 14 below
            // the top.
            Point point = new Point(Bounds.Right - paddingX - width, Bounds.Top + paddingY + width);
            dc.DrawEllipse(brush, pen, point, width, width);
        }

        private void DrawColor(DrawingContext dc, ColorSchemeStyle style)
        {
            // The fill comes straight from the scheme slot; only the border goes through GetBrush.
            Brush brushBack = new SolidColorBrush(ColorSchemeRef[style]);
            Brush brushBorder = GetBrush(BrushType.ColorRect);
            Pen pen = new Pen(brushBorder, 1.0);
            Rect rect = GetDrawStyleRect(style);
            // The half-unit shift centres the 1-unit border on device pixels, so it renders as a
            // crisp line instead of spreading across two pixels.
            rect.Offset(0.5, 0.5);
            dc.DrawRectangle(brushBack, pen, rect);
        }

        /// <summary>
        /// Places one 20 by 10 swatch for an accent slot in a row that starts 10 in from the left
        /// and ends 14 above the bottom.
        /// </summary>
        private Rect GetDrawStyleRect(ColorSchemeStyle style)
        {
            const double space = 2.0;
            double paddingX = 10.0;
            double paddingSide = 10;
            double colorWidth = 20;
            double colorHeight = 10;
            double height = 14.0;

            // The row's top edge is 14 + 10 = 24 above the bottom; later steps use only the Left
            // and Top of this outer rect.
            Point point1 = new Point(Bounds.Left + paddingX, Bounds.Bottom - height - colorHeight);
            Point point2 = new Point(Bounds.Right - paddingSide, Bounds.Bottom - height);
            Rect outRect = new Rect(point1, point2);
            // This is 0 for accent1 through 5 for accent6.
            int nIndex = (int)style - (int)ColorSchemeStyle.accent1;
            // Swatches are spaced 20 + 2 apart. Example: accent3 has index 2, so its swatch starts
            // 44 right of Left+10, at Left+54. The six swatches span 6*20 + 5*2 = 132 units.
            Point point3 = new Point(outRect.Left + (colorWidth + space) * nIndex, outRect.Top);
            Point point4 = new Point(point3.X + colorWidth, point3.Y + colorHeight);

            return new Rect(point3, point4);
        }
    }
}
