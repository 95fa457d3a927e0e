using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using HD = Hsl.Define.HslDef;

namespace Hsl.Layout
{
    /// <summary>
    /// 버튼 이미지 변경을 위한 파라미터 변환 클래스
    /// </summary>
    public class HslButtonImageConverter : IValueConverter
    {
        /// <summary>
        /// 이미지를 리턴
        /// </summary>
        /// <param name="value">아웃라인 여부</param>
        /// <param name="targetType">타입</param>
        /// <param name="parameter">이미지 이름</param>
        /// <param name="culture">언어</param>
        /// <returns>이미지</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boolean; any other type or null makes the unboxing cast throw.
            bool isOutline = (bool)value;
            string imageName = "thumbnail_unfold.png";
            if (isOutline == true)
                imageName = "thumbnail_unfold_outline.png";

            // Outline mode picks the outline variant of the unfold image; the parameter argument
            // is not used.
            return HslApp.ImageManager.GetImage(imageName);
        }

        /// <summary>
        /// 컨버터 Backward, 사용되지 않음
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter only; a two-way binding through it throws here.
            throw new NotSupportedException();
        }
    }
}
