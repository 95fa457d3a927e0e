/*
 * Shifts a numeric binding value down by 200, and works as a XAML markup extension that hands out
 * one shared instance.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
namespace Hsl.Controls.Widget
{
    public class TimelineOffsetConverter : MarkupExtension, IValueConverter
    {
        private static TimelineOffsetConverter _instance;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // System.Convert turns null into 0, which gives -200; a value of 350 gives 150.
            var doubleValue = System.Convert.ToDouble(value);
            return doubleValue - 200;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new TimelineOffsetConverter());
        }
    }
}
