using System;
using System.Globalization;
using Xamarin.Forms;

namespace appglobal
{
    /// <summary>
    /// Binds a bool as its opposite, both ways (e.g. IsVisible shown while a flag is false).
    /// </summary>
    public class BoolNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
