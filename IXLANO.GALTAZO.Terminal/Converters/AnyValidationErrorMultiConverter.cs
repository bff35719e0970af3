/*
 * Combines any number of bound values into one bool for a multi-binding, so one view can flag
 * errors from several fields together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// True when any of the bound Errors lists holds a message.
    /// </summary>
    public class AnyValidationErrorMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not IEnumerable<string> count as no error, and so do null and unset
            // binding values; a null array gives false. Example: [empty list, ["Required"]] gives
            // true.
            return values != null && values.Any(v => (v as IEnumerable<string>)?.Any() == true);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only works one way; a two-way multi-binding that writes back throws here.
            throw new NotSupportedException();
        }
    }
}
