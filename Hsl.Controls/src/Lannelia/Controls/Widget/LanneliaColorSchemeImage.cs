/*
 * Renders a small 126x26 preview bitmap of a color scheme: a bordered background in the scheme's
 * lt1 color, a localized sample glyph in dk1, and a row of six swatches for accent1 through
 * accent6. GetBitmap records the drawing into a DrawingVisual through RenderScheme, which calls
 * DrawBackground, DrawText and DrawRect in that order so each later layer paints over the earlier
 * ones. The visual is then rasterized at 96 DPI, and the bitmap is frozen before it is returned.
 */
using Talretec.Controls.Manager;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public static class LanneliaColorSchemeImage
    {
        /// <summary>
        /// 颜色主题位图
        /// </summary>
        public static BitmapSource GetBitmap(StringManager stringManager, ColorScheme colorScheme)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            int picw = 126;
            int pich = 26;
            double dpi = 96;
            Rect rect = new Rect(0, 0, picw, pich);
            // The using block closes the drawing context before Render runs; the visual's content
            // is only committed once the context is closed.
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                RenderScheme(stringManager, dc, colorScheme, rect);
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap(picw, pich,
                                                               dpi, dpi,
                                                               PixelFormats.Default);
            bitmap.Render(drawingVisual);
            // A frozen bitmap is immutable and can be used from threads other than the one that
            // created it.
            if (bitmap.CanFreeze)
            {
                bitmap.Freeze();
            }
            return bitmap;
        }

        private static void RenderScheme(StringManager stringManager, DrawingContext dc, ColorScheme colorScheme, Rect rect)
        {
            DrawBackground(dc, colorScheme[ColorSchemeStyle.lt1], rect);
            DrawText(stringManager, dc, colorScheme[ColorSchemeStyle.dk1], rect);
            // Swatch area worked through for the 126x26 rect: start = (0 + 6*2 + 16, 0 + 6) = (28,
            // 6) and end = (126 - 6, 26 - 6) = (120, 20), giving a 92x14 area to the right of the
            // glyph.
            Size rectSize = new Size(6, 6);
            Double textRangeWith = 16;
            Point startPoint = new Point(rect.Left + rectSize.Width * 2 + textRangeWith, rect.Top + rectSize.Height);
            Point endPoint = new Point(rect.Right - rectSize.Width, rect.Bottom - rectSize.Height);
            Rect rectRangeRect = new Rect(startPoint, endPoint);
            // Relies on accent1..accent6 being consecutive enum values; the subtraction turns them
            // into indexes 0 through 5.
            for (ColorSchemeStyle color = ColorSchemeStyle.accent1; color <= ColorSchemeStyle.accent6; color++)
            {
                DrawRect(dc, colorScheme[color], rectRangeRect, color - ColorSchemeStyle.accent1);
            }
        }

        /// <summary>
        /// 画边框，背景图
        /// </summary>
        private static void DrawBackground(DrawingContext dc, Color brushColor, Rect rect)
        {
            Brush penBrush = new SolidColorBrush(
                Color.FromArgb(255, 180, 180, 180));
            Pen penRect = new Pen(penBrush, 1);
            penRect.Freeze();

            // Fill color in the rectangle.
            Brush rectFillBrush = new SolidColorBrush(brushColor);
            // The fill is drawn at 90% opacity while the gray border stays fully opaque.
            rectFillBrush.Opacity = 0.9;
            rectFillBrush.Freeze();
            dc.DrawRectangle(rectFillBrush, penRect, rect);
        }

        /// <summary>
        /// 显示默认字符
        /// </summary>
        private static void DrawText(StringManager stringManager, DrawingContext dc, Color brushColor, Rect rect)
        {
            String text = stringManager.GetString("IDS_ColorSetGroupPickerDefaultChar");
            // Text is shaped with a fixed en-us culture, whatever the UI culture is.
            CultureInfo culture = new CultureInfo("en-us");
            FlowDirection flowDirection = FlowDirection.LeftToRight;
            string fontStr = stringManager.GetString("IDS_ColorSetGroupPickerDefaultFont");
            Typeface typeface = new Typeface(fontStr);
            Double emSize = 16;
            SolidColorBrush brush = new SolidColorBrush(brushColor);
            FormattedText formattedText = new FormattedText(text, culture, flowDirection, typeface, emSize, brush);
            formattedText.SetFontWeight(FontWeights.Bold);
            Size textRangeSize = new Size(6, 4);
            // The glyph's top-left corner sits 6 px right of and 4 px below the rect's corner.
            Point point = new Point(rect.Left + textRangeSize.Width, rect.Top + textRangeSize.Height);
            dc.DrawText(formattedText, point);
        }

        /// <summary>
        /// 显示矩形
        /// </summary>
        private static void DrawRect(DrawingContext dc, Color brushColor, Rect rect, int index)
        {
            Double margIn = 1;
            Double rectWidth = 14;
            // Swatches are 14x14 with a 1 px gap, so the x step is 15. For example, index 3 gives
            // x = 28 + 15*3 = 73, and index 5 ends at 28 + 75 + 14 = 117, which is inside the
            // area's right edge at 120. Only the area's Top is used vertically.
            Point point = new Point(rect.Left + (rectWidth + margIn) * index, rect.Top);
            Rect smallRect = new Rect(point, new Size(rectWidth, rectWidth));
            Brush rectFillBrush = new SolidColorBrush(brushColor);
            rectFillBrush.Freeze();
            dc.DrawRectangle(rectFillBrush, null, smallRect);
        }
    }
}
