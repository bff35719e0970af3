using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// True for a value worth showing: a bool as it is, a number other than zero, a string that
    /// is not empty or whitespace, any other non-null object. Null is false.
    /// </summary>
    public class ToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool flag:
                    return flag;
                case string text:
                    return !string.IsNullOrWhiteSpace(text);
                case IConvertible number when !(value is char) && !(value is Enum) && !(value is DateTime):
                    return System.Convert.ToDecimal(number, CultureInfo.InvariantCulture) != 0;
                default:
                    return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
