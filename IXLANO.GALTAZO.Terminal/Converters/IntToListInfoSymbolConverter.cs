using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// FontAwesome Solid glyph of a list row's status: an int above zero (e.g. the order's open
    /// transaction ID) shows the "in progress" symbol, anything else a plain circle.
    /// </summary>
    public class IntToListInfoSymbolConverter : IValueConverter
    {
        private const string InProgressGlyph = "\uF144";
        private const string IdleGlyph = "\uF111";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int number && number > 0 ? InProgressGlyph : IdleGlyph;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
