using IXLANO.GALTAZO.Shipper.Globals;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Strong background colour of a shipment or package by its scan match status: not matched
    /// red, partly matched orange, matched green, not yet evaluated uncoloured.
    /// </summary>
    public class ScanStatusToBackGroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ScanMatchStatus status ? ColorOf(status) : Color.Transparent;
        }

        protected virtual Color ColorOf(ScanMatchStatus status)
        {
            switch (status)
            {
                case ScanMatchStatus.NotMatched:
                    return Color.IndianRed;
                case ScanMatchStatus.PartialMatch:
                    return Color.Orange;
                case ScanMatchStatus.Matched:
                    return Color.ForestGreen;
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
