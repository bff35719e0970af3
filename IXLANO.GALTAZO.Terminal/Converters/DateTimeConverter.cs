using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Shows a DateTime in local time; a UTC value is converted first. The parameter is an
    /// optional format string, "g" (short date and time) when absent.
    /// </summary>
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime dateTime))
            {
                return value;
            }

            if (dateTime.Kind == DateTimeKind.Utc)
            {
                dateTime = dateTime.ToLocalTime();
            }

            return dateTime.ToString(parameter as string ?? "g", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
