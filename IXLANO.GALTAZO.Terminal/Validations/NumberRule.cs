using System;
using System.Globalization;

namespace IXLANO.GALTAZO.Terminal.Validations
{
    /// <summary>
    /// Reads a rule's value as a number the way the view models convert it when saving
    /// (Convert.ToDouble, current culture); empty or non-numeric text is not a number.
    /// </summary>
    internal static class NumberRule
    {
        public static bool TryGetNumber<T>(T value, out double number)
        {
            number = 0;
            if (value == null)
            {
                return false;
            }

            string text = Convert.ToString(value, CultureInfo.CurrentCulture);
            return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number);
        }
    }
}
