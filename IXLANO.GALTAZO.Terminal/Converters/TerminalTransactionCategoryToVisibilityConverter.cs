using IXLANO.GALTAZO.Shipper.Globals;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Shows the zone transfer control of a scan log row only in transactions that bring cargo
    /// into the terminal's zones: an entry or a zone transfer. A departing cargo has no target
    /// zone.
    /// </summary>
    public class TerminalTransactionCategoryToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TerminalTransactionCategory category
                && (category == TerminalTransactionCategory.TerminalEntry || category == TerminalTransactionCategory.TerminalZoneTransfer);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
