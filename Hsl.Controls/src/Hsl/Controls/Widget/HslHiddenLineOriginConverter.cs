/*
 * Computes an X origin for a hidden-line marker so that it lines up with the page number shown in
 * the same section header. The converter starts from the bound Line, moves to its parent Grid, and
 * takes a TextBlock found below that Grid. It measures how wide an integer would be in that
 * TextBlock's font, then returns either the TextBlock's left edge or a right-aligned position.
 * Whenever a lookup fails it falls back to the second bound value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using Hsl.Controls.Util;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 문단숨김표시기
    /// </summary>
    public class HslHiddenLineOriginConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="values">값 배열입니다. { PageLastSharpIndex, PageLastSharpOpacity }</param>
        /// <param name="targetType">Bind Type</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Exactly three bound values are accepted: the Line, a double fallback width and an
            // int. Any other count throws.
            if (values.Length != 3)
                throw new NotImplementedException();

            // values[1] is the fallback result. In the right-aligned case it is also the width the
            // number is aligned within. The cast throws if the value is not a boxed double.
            double defaultValue = (double)values[1];

            Line hiddenLine = values[0] as Line;

            // When values[0] is not a Line, including when it is unset, the fallback width is
            // returned.
            if (null == hiddenLine)
                return defaultValue;

            // 문단헤더
            Grid sectionHeader = hiddenLine.Parent as Grid;

            // Only a Grid parent is searched; any other kind of parent gives the fallback.
            if (null == sectionHeader)
                return defaultValue;

            // 페이지 번호 TextBox
            TextBlock pageIndexText = HslSearchControl.GetDescendantByType(sectionHeader, typeof(TextBlock)) as TextBlock;

            if (null == pageIndexText)
                return defaultValue;

            // The cast requires a boxed int.
            int number = (int)values[2];

            // The number is measured with the TextBlock's own font family, style, weight, stretch
            // and size, so the width matches the rendered digits. The brush has no effect on the
            // width.
            FormattedText word = new FormattedText(number.ToString(),
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(pageIndexText.FontFamily, pageIndexText.FontStyle, pageIndexText.FontWeight, pageIndexText.FontStretch),
                pageIndexText.FontSize, Brushes.Black);

            // This is the TextBlock's top-left corner in the header Grid's coordinates.
            Point pt = pageIndexText.TranslatePoint(new Point(0, 0), sectionHeader);

            // For example, with pt.X = 10, a fallback of 30 and a text width of 12, the result is
            // 10 + (30 - 12) = 28, the point where right-aligned digits begin.
            if (System.Windows.HorizontalAlignment.Right == pageIndexText.HorizontalAlignment)
            {
                return pt.X + (defaultValue - word.Width);
            }
            else
            {
                // For any alignment other than Right, the TextBlock's left edge is the origin.
                return pt.X;
            }
        }

        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="value">원래 데이터</param>
        /// <param name="targetTypes">Bind 타입 array</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object array</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way only.
            throw new NotImplementedException();
        }
    }
}
