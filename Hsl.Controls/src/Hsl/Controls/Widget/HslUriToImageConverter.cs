/*
 * Two one-way converters. The first loads an image from an absolute URI string into a frozen
 * bitmap. The second reports whether a double reaches a numeric threshold given as the converter
 * parameter.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Image Uri에서 Image로 Convert하는 클래스입니다.
    /// </summary>
    public class HslUriToImageConverter : IValueConverter
    {
        #region IValueConverter 멤버유무
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or an empty string yields no image.
            if (null == value)
                return (null);

            if (string.IsNullOrEmpty(value.ToString()))
                return (null);

            BitmapImage bi = new BitmapImage();

            bi.BeginInit();
            // The Uri(string) constructor needs an absolute URI; a relative or malformed string
            // throws here.
            bi.UriSource = new Uri(value.ToString());
            // OnLoad decodes the image during EndInit, so the source is not kept open afterwards.
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.CreateOptions = BitmapCreateOptions.IgnoreImageCache; //캐쉬의 이미지를 사용하지 않고 매번 새롭게 로드.
            bi.EndInit();

            // Freezing makes the bitmap read-only and usable from other threads.
            bi.Freeze();

            return bi;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    /// <summary>
    /// Scale 이상인지 확인하는 컨버터
    /// </summary>
    public class HslIsGreaterThanConverter : IValueConverter
    {
        #region IValueConverter 멤버유무
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double. The parameter can be any value that System.Convert
            // can turn into a double, such as the string "1.5".
            double d = (double)value;

            // The comparison is inclusive: a value of 1.5 with a parameter of "1.5" returns true.
            if (d >= System.Convert.ToDouble(parameter))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way only.
            throw new NotImplementedException();
        }
        #endregion
    }
}
