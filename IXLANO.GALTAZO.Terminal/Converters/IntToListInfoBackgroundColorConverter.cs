using System;
using System.Globalization;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Colour of a list row's status: an int above zero (e.g. the order's open transaction ID)
    /// gives the highlight colour, anything else the normal one, each for the current app theme.
    /// </summary>
    public class IntToListInfoBackgroundColorConverter : IValueConverter
    {
        public Color DarkHighlight { get; set; } = Color.Default;
        public Color DarkNormal { get; set; } = Color.Default;
        public Color LightHighlight { get; set; } = Color.Default;
        public Color LightNormal { get; set; } = Color.Default;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isHighlight = value is int number && number > 0;
            bool isDark = Application.Current?.RequestedTheme == OSAppTheme.Dark;

            if (isDark)
            {
                return isHighlight ? DarkHighlight : DarkNormal;
            }

            return isHighlight ? LightHighlight : LightNormal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
