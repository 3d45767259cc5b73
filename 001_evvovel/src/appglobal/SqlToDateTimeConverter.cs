/*
 * Convert passes DateTime values through and parses any other value's text with the invariant
 * culture, falling back to DateTime.MinValue; ConvertBack formats a DateTime as SQL text and
 * returns anything else unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace appglobal
{
    /// <summary>
    /// Turns an SQL date-time text (e.g. "2024-01-31 14:05:00") into a DateTime for binding, and a
    /// DateTime back into that text.
    /// </summary>
    public class SqlToDateTimeConverter : IValueConverter
    {
        public const string SQL_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
                return value;

            DateTime result;
            // Parsing is not tied to SQL_DATETIME_FORMAT, so other invariant forms such as
            // "2024-01-31" also parse, giving midnight.
            if (value != null && DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;

            // Null or unparsable input yields MinValue rather than an error.
            return DateTime.MinValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString(SQL_DATETIME_FORMAT, CultureInfo.InvariantCulture);

            return value;
        }
    }
}
