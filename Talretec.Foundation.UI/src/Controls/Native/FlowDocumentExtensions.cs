/*
 * Builds a FormattedText from a FlowDocument so the document can be measured or drawn as one text
 * block. GetRunsAndParagraphs walks the content and yields each Run and Paragraph at its closing
 * tag, in document order. GetText joins that sequence into one string, and GetFormattedText
 * applies each run's font settings over its matching character range. Both passes must see the
 * same sequence, or the ranges shift against the text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Documents;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    public static class FlowDocumentExtensions
    {
        public static IEnumerable<TextElement> GetRunsAndParagraphs(FlowDocument doc)
        {
            TextPointer position = doc.ContentStart;
            // Every context position up to and including ContentEnd is visited. An element is
            // yielded when the pointer sits just before its end tag, so the runs of a paragraph
            // come before the paragraph itself.
            while (position != null && position.CompareTo(doc.ContentEnd) <= 0)
            {
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd)
                {
                    // Elements other than Run and Paragraph, such as a Span, are not yielded
                    // themselves; their text counts only through the runs inside them.
                    Run r = position.Parent as Run;
                    if (r != null)
                        yield return r;
                    else
                    {
                        Paragraph p = position.Parent as Paragraph;
                        if (p != null)
                            yield return p;
                    }
                }
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }
        }

        public static FormattedText GetFormattedText(this FlowDocument doc, double dpi)
        {
            if (doc == null)
            {
                // A null document throws rather than producing empty text.
                throw new ArgumentNullException("doc");
            }


            // The whole text starts in the document's own font, flow direction and foreground, and
            // the per-run calls below override it range by range. The dpi argument goes where
            // FormattedText takes pixels per device-independent pixel, for example 1.25 at 120
            // DPI.
            var formatted = new FormattedText(GetText(doc), CultureInfo.CurrentCulture, doc.FlowDirection, new Typeface(doc.FontFamily, doc.FontStyle, doc.FontWeight, doc.FontStretch), doc.FontSize, doc.Foreground, dpi);

            int pos = 0;
            foreach (TextElement run in GetRunsAndParagraphs(doc))
            {
                var _run = run as Run;
                if (_run == null)
                {
                    // GetText writes Environment.NewLine at each paragraph end, so pos skips the
                    // same length to stay aligned. Example: a paragraph with runs "ab" and "c",
                    // then one with "d", styles ranges 0–2 and 2–3, skips 3–5, then styles "d" at
                    // 5.
                    pos += Environment.NewLine.Length;
                }
                else
                {
                    int runlength = _run.Text.Length;
                    formatted.SetFontFamily(_run.FontFamily, pos, runlength);
                    formatted.SetFontStyle(_run.FontStyle, pos, runlength);
                    formatted.SetFontWeight(_run.FontWeight, pos, runlength);
                    formatted.SetFontSize(_run.FontSize, pos, runlength);
                    formatted.SetForegroundBrush(_run.Foreground, pos, runlength);
                    formatted.SetFontStretch(_run.FontStretch, pos, runlength);
                    formatted.SetTextDecorations(_run.TextDecorations, pos, runlength);
                    pos += runlength;
                }
            }
            return formatted;
        }

        /// <summary>
        /// Concatenates run texts in the same order as the walk above; paragraph ends add a
        /// line break.
        /// </summary>
        private static string GetText(FlowDocument doc)
        {
            var result = new StringBuilder();
            foreach (TextElement run in GetRunsAndParagraphs(doc))
            {
                var _run = run as Run;
                result.Append(_run == null ? Environment.NewLine : _run.Text);
            }
            return result.ToString();
        }
    }
}
