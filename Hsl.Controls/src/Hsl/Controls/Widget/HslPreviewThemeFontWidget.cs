/*
 * Renders a theme-font sample: a dashed title box with a heading in MajorFontName and, below it, a
 * dashed body box with two bulleted lines in MinorFontName. Type picks the script group. The group
 * decides the sample words, and for Complex it also sets right-to-left flow and right-hand
 * alignment. The words come either from string resources or from hard-coded literals, depending on
 * the culture string the engine framework reports. The two boxes are computed from Bounds on the
 * first render that finds either one empty and are kept after that. All drawing happens inside a
 * guideline set pushed on the bounds.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Controls.Widget
{
    public class HslPreviewThemeFontWidget : OwnerDrawWidget
    {
        /// <summary>
        /// Script group that picks the sample strings; Complex also switches both samples to
        /// right-to-left.
        /// </summary>
        public enum LanguageType
        {
            /// <summary>
            /// asian language
            /// </summary>
            EastAsian,
            /// <summary>
            /// latin language
            /// </summary>
            Latin,
            /// <summary>
            /// Complex language
            /// </summary>
            Complex
        }

        /// <summary>
        /// Static, so every instance draws both samples at 12 units; nothing shown here changes it.
        /// </summary>
        private static int m_FontSize = 12;

        public LanguageType Type
        {
            get;
            set;
        }

        public string MajorFontName
        {
            get;
            set;
        }

        public string MinorFontName
        {
            get;
            set;
        }

        /// <summary>
        /// Both boxes start empty, so the first OnRender calls InitRect to lay them out.
        /// </summary>
        private Rect TitleRect = new Rect(0.0, 0.0, 0.0, 0.0);
        private Rect BodyRect = new Rect(0.0, 0.0, 0.0, 0.0);

        public HslPreviewThemeFontWidget(Engine engine) :
            base(engine)
        {
        }

        protected override void OnRender(DrawingContext dc)
        {
            // The boxes are recomputed only while one of them has a zero width or height; once
            // laid out they stay the same even if Bounds changes later.
            if (TitleRect.Width == 0 || TitleRect.Height == 0 ||
                BodyRect.Width == 0 || BodyRect.Height ==0)
            {
                InitRect();
            }

            // Guidelines half a unit outside each edge of the bounds snap the drawing to device
            // pixels along those lines.
            GuidelineSet lines = new GuidelineSet();
            lines.GuidelinesX.Add(Bounds.Left - 0.5);
            lines.GuidelinesY.Add(Bounds.Top - 0.5);
            lines.GuidelinesX.Add(Bounds.Right + 0.5);
            lines.GuidelinesY.Add(Bounds.Bottom + 0.5);
            dc.PushGuidelineSet(lines);

            DrawRect(dc, TitleRect);
            DrawMajorFont(dc);

            DrawRect(dc, BodyRect);
            DrawMinorFont(dc);

            // This Pop matches the single PushGuidelineSet, so it must stay after the last draw
            // call.
            dc.Pop();
        }

        /// <summary>
        /// The title box is inset 6 on each side and 3 from the top, with a fixed height of 25. The
        /// body box starts 2 below it and stops 3 above the bottom.
        /// </summary>
        private void InitRect()
        {
            TitleRect = new Rect();
            TitleRect = Bounds;
            TitleRect.X += 6;
            TitleRect.Y += 3;
            TitleRect.Width -= 12;
            TitleRect.Height = 25;

            BodyRect = new Rect();
            BodyRect = TitleRect;
            BodyRect.Y = BodyRect.Bottom + 2;
            // Example: with Bounds (0,0,200,100) the title box is (6,3,188,25), ending at y 28.
            // The body box starts at y 30 and is 100-25-8 = 67 high, so it ends at 97. Bounds must
            // be at least 33 high, because Rect rejects a negative Height.
            BodyRect.Height = Bounds.Height - TitleRect.Height - 3 - 2 - 3;
        }

        private void DrawRect(DrawingContext dc, Rect rect)
        {
            Pen pen = new Pen(Brushes.Black, 1);
            pen.DashStyle = DashStyles.Dash;
            dc.DrawRectangle(Brushes.White, pen, rect);
        }

        /// <summary>
        /// Centres the heading in the title box; nothing is drawn when there is no heading string.
        /// </summary>
        private void DrawMajorFont(DrawingContext dc)
        {
            string text = GetMajorFontString();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            FlowDirection flow = FlowDirection.LeftToRight;
            if (Type == LanguageType.Complex)
            {
                flow = FlowDirection.RightToLeft;
            }

            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-us");
            Typeface typeface = new Typeface(MajorFontName);

            FormattedText formattedTxt = new FormattedText(text,
                culture,
                flow,
                typeface,
                HslPreviewThemeFontWidget.m_FontSize,
                Brushes.Black); 

            // point1 is the centre of the title box. Taking away half the text's width and height
            // gives the top-left origin that centres the text.
            Point point1 = new Point(TitleRect.Left + TitleRect.Width / 2, TitleRect.Top + TitleRect.Height / 2);
            Point point2 = new Point(point1.X - formattedTxt.WidthIncludingTrailingWhitespace / 2, point1.Y - formattedTxt.Height / 2);
            // With right-to-left flow the origin's x marks the text's right edge, so half the
            // width is added instead of subtracted.
            if (Type == LanguageType.Complex)
            {
                 point2 = new Point(point1.X + formattedTxt.WidthIncludingTrailingWhitespace / 2, point1.Y - formattedTxt.Height / 2);
            }

            dc.DrawText(formattedTxt, point2);
        }

        private void DrawMinorFont(DrawingContext dc)
        {
            string text = GetMinorFontString();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            Point point = BodyRect.TopLeft;
            point.X += 5;
            point.Y += 5;

            FlowDirection flow = FlowDirection.LeftToRight;
            if (Type == LanguageType.Complex)
            {
                flow = FlowDirection.RightToLeft;
                // The right-to-left origin is the top-right of the body box, moved 5 in from the
                // right edge; y keeps the 5-unit drop from above.
                point = BodyRect.TopRight;
                point.X -= 5;
            }

            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-us");
            // The body lines use an even grey, (137,137,137); the heading is black.
            SolidColorBrush brush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(137, 137, 137));

            FormattedText formattedTxt = new FormattedText(text,
                culture,
                flow,
                new Typeface(MinorFontName),
                HslPreviewThemeFontWidget.m_FontSize,
                brush);
            dc.DrawText(formattedTxt, point);
        }

        /// <summary>
        /// Maps Type and the framework culture to the heading. It returns null for a Type with no
        /// case, which makes DrawMajorFont skip drawing.
        /// </summary>
        private string GetMajorFontString()
        {
            string text = null;
            switch (Type)
            {
                case LanguageType.EastAsian:
                    {
                        // Culture strings are matched exactly and case-sensitively, so a value
                        // such as "en-us" falls to the default branch.
                        switch (Engine.Framework.GetCulture())
                        {
                            case "en-US":
                            case "de-DE":
                            case "pt-PT":
                            case "ru-RU":
                            case "es-ES":
                            case "pt-BR":
                                // Under the listed Western cultures, the East Asian heading is a
                                // fixed Hangul literal; every other culture uses the resource.
                                text = "제목"; 
                                break;
                            default:
                                text = Engine.StringManager.GetString("IDS_ThemeFontPreviewKoreanTitle");
                                break;
                        }
                    }
                    break;
                case LanguageType.Latin:
                    {
                        switch (Engine.Framework.GetCulture())
                        {
                            case "ko-KR":
                            case "ja-JP":
                            case "zh-TW":
                            case "zh-CN":
                                // Under the four East Asian cultures, the Latin heading is the
                                // literal "TITLE"; every other culture uses the resource.
                                text = "TITLE";
                                break;
                            default:
                                text = Engine.StringManager.GetString("IDS_ThemeFontPreviewLatinTitle");
                                break;
                        }
                    }
                    break;
                case LanguageType.Complex:
                    {
                        switch (Engine.Framework.GetCulture())
                        {
                            // Only these two cultures take the Complex heading from resources; all
                            // others get a fixed Arabic-script literal.
                            case "ar-SA":
                            case "fa-IR":
                                text = Engine.StringManager.GetString("IDS_ThemeFontPreviewComplexTitle");
                                break;
                            default:
                                text = "العنوان";
                                break;
                        }
                    }
                    break;
            }
            return text;
        }

        /// <summary>
        /// Builds two bulleted lines that repeat the same body word. If Type has no case, the words
        /// stay null and string.Format writes them as empty, so the result is never empty and
        /// DrawMinorFont always draws.
        /// </summary>
        private string GetMinorFontString()
        {
            string text = null;
            string strBody1 = null;
            string strBody2 = null;
            switch (Type)
            {
                case LanguageType.EastAsian:
                    {
                        switch (Engine.Framework.GetCulture())
                        {
                            // For East Asian body text the grouping is the reverse of the
                            // heading's: the four East Asian cultures get the resource, and every
                            // other culture gets the Hangul literal.
                            case "ko-KR":
                            case "ja-JP":
                            case "zh-TW":
                            case "zh-CN":
                                strBody1 = Engine.StringManager.GetString("IDS_ThemeFontPreviewKoreanBody");
                                strBody2 = Engine.StringManager.GetString("IDS_ThemeFontPreviewKoreanBody");
                                break;
                            default:
                                strBody1 = "본문";
                                strBody2 = "본문";
                                break;

                        }
                    }
                    break;
                case LanguageType.Latin:
                    {
                        switch (Engine.Framework.GetCulture())
                        {
                            case "en-US":
                            case "de-DE":
                            case "pt-PT":
                            case "ru-RU":
                            case "es-ES":
                            case "pt-BR":
                                strBody1 = Engine.StringManager.GetString("IDS_ThemeFontPreviewLatinBody");
                                strBody2 = Engine.StringManager.GetString("IDS_ThemeFontPreviewLatinBody");
                                break;
                            default:
                                strBody1 = "body";
                                strBody2 = "body";
                                break;
                        }
                    }
                    break;
                case LanguageType.Complex:
                    {
                        switch (Engine.Framework.GetCulture())
                        {
                            case "ar-SA":
                            case "fa-IR":
                                strBody1 = Engine.StringManager.GetString("IDS_ThemeFontPreviewComplexBody");
                                strBody2 = Engine.StringManager.GetString("IDS_ThemeFontPreviewComplexBody");
                                break;
                            default:
                                strBody1 = "النص";
                                strBody2 = "النص";
                                break;

                        }
                    }
                    break;
            }

            // 0x2022 is the Unicode bullet character, used as the marker for each line.
            char ch = (char)0x2022;
            string str = string.Format("{0}", ch);
            // Example: with a body word X the result is "• X \n• X"; the space before the newline
            // is kept, and FormattedText breaks the line at the \n.
            text = string.Format("{0} {1} \n{2} {3}", str, strBody1, str, strBody2);

            return text;
        }
    }
}
