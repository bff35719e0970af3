using IXLANO.GALTAZO.Shipper.Globals;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Row colour of an audit zone by its transaction status: open (being counted) yellow,
    /// completed green, anything else (draft, unknown) uncoloured.
    /// </summary>
    public class TransactionStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TerminalTransactionStatus status)
            {
                switch (status)
                {
                    case TerminalTransactionStatus.Open:
                        return Color.Gold;
                    case TerminalTransactionStatus.Completed:
                        return Color.LightGreen;
                }
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
