using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Colours a scanned barcode: when every value (ShipmentID, ShipmentPackageID) is 0 the
    /// barcode matched nothing in the order and gets the warning colour; otherwise the label keeps
    /// its default colour.
    /// </summary>
    public class AllEqualZeroToColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length > 0 && values.All(v => v is int number && number == 0))
            {
                return Color.OrangeRed;
            }

            return Color.Default;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
