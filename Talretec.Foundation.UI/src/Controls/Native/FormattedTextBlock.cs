/*
 * Renders a string in which private-use marker characters switch bold on and off, and builds such
 * strings from plain text. Setting FormattedText rebuilds Inlines from scratch: the text is split
 * at each marker, and each non-empty piece becomes a Run, wrapped in Bold when it follows an
 * opening marker. UpdateBoldBrackets produces the marked text by stripping old markers and
 * wrapping every match of a search string.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 굵은 괄호(BoldOpen ... BoldClose)로 표시된 부분을 굵게 그리는 글 상자.
    /// 괄호는 글에 나오지 않는 사용자 영역 문자라 보통 글과 섞이지 않는다.
    /// </summary>
    public class FormattedTextBlock : TextBlock
    {
        public const char BoldOpen = '\uE000';
        public const char BoldClose = '\uE001';

        public static readonly DependencyProperty FormattedTextProperty = DependencyProperty.Register("FormattedText", typeof(string), typeof(FormattedTextBlock),
            new PropertyMetadata(null, OnFormattedTextChanged));

        /// <summary>
        /// 굵은 괄호가 든 글
        /// </summary>
        public string FormattedText
        {
            get { return (string)GetValue(FormattedTextProperty); }
            set { SetValue(FormattedTextProperty, value); }
        }

        private static void OnFormattedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FormattedTextBlock textBlock = (FormattedTextBlock)d;
            // Clearing first means a null or empty value leaves the block blank instead of keeping
            // the previous runs.
            textBlock.Inlines.Clear();
            string text = e.NewValue as string;
            if (string.IsNullOrEmpty(text))
                return;

            StringBuilder part = new StringBuilder();
            bool bold = false;
            foreach (char c in text)
            {
                // Each marker flushes the pending piece with the old state and then sets the new
                // one: for a, open, b, close, c the runs are a, bold b, c. Markers do not nest, so
                // a second opening marker just starts another bold piece.
                if (c == BoldOpen || c == BoldClose)
                {
                    textBlock.AddRun(part.ToString(), bold);
                    part.Clear();
                    bold = (c == BoldOpen);
                    continue;
                }
                part.Append(c);
            }
            // Flushes the text after the last marker; an unclosed opening marker leaves this tail
            // bold.
            textBlock.AddRun(part.ToString(), bold);
        }

        private void AddRun(string text, bool bold)
        {
            // Adjacent markers or a marker at either end produce empty pieces, which are skipped
            // here.
            if (text.Length == 0)
                return;
            Run run = new Run(text);
            if (bold)
                this.Inlines.Add(new Bold(run));
            else
                this.Inlines.Add(run);
        }

        /// <summary>
        /// text에 이미 있던 굵은 괄호를 지우고, boldText가 나오는 곳마다 굵은 괄호로 감싼다.
        /// boldText가 비면 괄호만 지운다.
        /// </summary>
        public static string UpdateBoldBrackets(string text, string boldText, bool ignoreCase)
        {
            if (text == null)
                return null;
            // Old markers are removed before searching, so a match may span text that was bold
            // before.
            string plain = text.Replace(BoldOpen.ToString(), string.Empty).Replace(BoldClose.ToString(), string.Empty);
            if (string.IsNullOrEmpty(boldText))
                return plain;

            StringComparison comparison = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
            StringBuilder result = new StringBuilder();
            int start = 0;
            int index;
            // Matches do not overlap because the search resumes after each match: "aa" in "aaa"
            // gives open, aa, close, a.
            while ((index = plain.IndexOf(boldText, start, comparison)) >= 0)
            {
                result.Append(plain, start, index - start);
                result.Append(BoldOpen);
                result.Append(plain, index, boldText.Length);
                result.Append(BoldClose);
                start = index + boldText.Length;
            }
            result.Append(plain, start, plain.Length - start);
            return result.ToString();
        }
    }
}
