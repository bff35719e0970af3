/*
 * Maps a TerminalTransactionCategory to the fixed English label shown in the cargo history, and
 * only from model to view.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Display text of a transaction category for the cargo history; other values are shown as
    /// they are.
    /// </summary>
    public class TerminalTransactionCategoryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value of any other type, null included, passes through unchanged, so a mismatched
            // binding still shows something rather than failing.
            if (!(value is TerminalTransactionCategory category))
            {
                return value;
            }

            switch (category)
            {
                case TerminalTransactionCategory.TerminalEntry:
                    return "Entry";
                case TerminalTransactionCategory.TerminalDeparture:
                    return "Departure";
                case TerminalTransactionCategory.TerminalZoneTransfer:
                    return "Zone Transfer";
                case TerminalTransactionCategory.InventoryAudit:
                    return "Inventory Audit";
                case TerminalTransactionCategory.CargoRevision:
                    return "Cargo Revision";
                // An enum value outside the five handled cases, such as an integer cast to the
                // enum, shows as "Unknown" rather than as its number.
                default:
                    return "Unknown";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The label is display-only; a binding that writes back through this converter throws.
            throw new NotSupportedException();
        }
    }
}
