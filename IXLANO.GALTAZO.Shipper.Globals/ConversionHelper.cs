/*
 * Turns loosely typed values, such as fields that may be null or DBNull, into ints, longs,
 * doubles, floats, decimals, booleans, strings and dates without throwing. The To methods return a
 * fallback (0, false, empty string or DateTime.MinValue) when the value is missing or
 * System.Convert fails, and the CanConvertTo methods report the same failure as false. Some int
 * and double overloads take a culture or number format and fall back to the current culture when
 * given null. The file also formats byte counts for display, supplies IsNull fallbacks, checks
 * digit-only strings, and XORs byte arrays so that Restore can turn a stored byte token back into
 * text.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    public static class ConversionHelper
    {
        #region To X converters.
        /// <summary>
        /// Forwards unchanged to ToInt32, so both names behave identically.
        /// </summary>
        public static int ToInt(object value, CultureInfo cultureInfo = default(CultureInfo))
        {
            return ToInt32(value, cultureInfo);
        }
        public static int ToInt32(object value, CultureInfo cultureInfo = default(CultureInfo))
        {
            int retVal = 0;
            if (cultureInfo == null)
            {
                cultureInfo = CultureInfo.CurrentCulture;
            }
            // Blank or whitespace-only strings count as missing, so they skip the conversion and
            // return 0 directly.
            if (value is string && string.IsNullOrWhiteSpace((string)value))
            {
                value = null;
            }
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    // Strings are parsed with the culture's format as whole numbers only (sign,
                    // digits, surrounding white space), so "2.5" or "1,000" yields 0. A boxed
                    // double is rounded instead, halves to even: 2.5 becomes 2 and 3.5 becomes 4.
                    // Overflow such as 3000000000 is caught too, so a returned 0 can't tell a real
                    // zero from a failure.
                    retVal = Convert.ToInt32(value, cultureInfo);
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Same rules as the CultureInfo overload, but the caller supplies the number format
        /// directly; null means the current culture's format.
        /// </summary>
        public static int ToInt32(object value, NumberFormatInfo numberFormatInfo)
        {
            int retVal = 0;
            if (numberFormatInfo == null)
            {
                numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            }
            if (value is string && string.IsNullOrWhiteSpace((string)value))
            {
                value = null;
            }
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToInt32(value, numberFormatInfo);
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Uses the current culture and, unlike ToInt32, does not treat blank strings as missing: "
        /// " gives false here while ToInt32 returns 0 for it. The converted value is discarded;
        /// only whether Convert.ToInt32 threw matters.
        /// </summary>
        public static bool CanConvertToInt(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    Convert.ToInt32(value);
                    retVal = true;
                }
                catch { }
            }
            return retVal;
        }
        /// <summary>
        /// Current culture only; blank strings are not pre-checked but still end as 0 because the
        /// conversion throws and is caught.
        /// </summary>
        public static long ToLong(object value)
        {
            long retVal = 0;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToInt64(value);
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Makes the same Convert.ToInt64 call as ToLong, so it is true exactly when ToLong
        /// converts without falling back.
        /// </summary>
        public static bool CanConvertToLong(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    Convert.ToInt64(value);
                    retVal = true;
                }
                catch { }
            }
            return retVal;
        }
        /// <summary>
        /// With the default null format, parsing follows the current culture, so "1,5" reads as 1.5
        /// where the decimal mark is a comma and as 15 in en-US, where the comma is a group
        /// separator.
        /// </summary>
        public static double ToDouble(object value, NumberFormatInfo numberFormatInfo = default(NumberFormatInfo))
        {
            double retVal = 0;
            if (numberFormatInfo == null)
            {
                numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            }
            if (value is string && string.IsNullOrWhiteSpace((string)value))
            {
                value = null;
            }
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToDouble(value, numberFormatInfo);
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Resolves a null culture to the current one and uses its NumberFormat, sharing the object
        /// overload's blank and failure handling.
        /// </summary>
        public static double ToDouble(object value, CultureInfo cultureInfo)
        {
            if (cultureInfo == null)
            {
                cultureInfo = CultureInfo.CurrentCulture;
            }
            return ToDouble(value, cultureInfo.NumberFormat);
        }
        /// <summary>
        /// Extension on decimal that boxes the value and reuses the object path; no text is parsed,
        /// so the culture does not affect the result.
        /// </summary>
        public static double ToDouble(this decimal value, CultureInfo cultureInfo = default(CultureInfo))
        {
            if (cultureInfo == null)
            {
                cultureInfo = CultureInfo.CurrentCulture;
            }
            return ToDouble((object)value, cultureInfo.NumberFormat);
        }
        public static bool CanConvertToDouble(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    Convert.ToDouble(value);
                    retVal = true;
                }
                catch { }
            }
            return retVal;
        }
        /// <summary>
        /// Converts with the current culture; null, DBNull or a failed conversion gives 0.
        /// </summary>
        public static float ToFloat(object value)
        {
            float retVal = 0;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToSingle(value);
                }
                catch
                {
                    retVal = 0;
                }
            }
            return retVal;
        }
        public static bool CanConvertToFloat(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    Convert.ToSingle(value);
                    retVal = true;
                }
                catch { }
            }
            return retVal;
        }
        /// <summary>
        /// Tries a comma as the decimal mark first and then a dot, so both "12,5" and "12.5" give
        /// 12.5; for numeric values the first attempt already succeeds. A value neither attempt can
        /// read gives 0.
        /// </summary>
        public static decimal ToDecimal(object value)
        {
            decimal retVal = default(decimal);
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToDecimal(value, new NumberFormatInfo { NumberDecimalSeparator = "," });
                }
                catch
                {
                    try
                    {
                        retVal = Convert.ToDecimal(value, new NumberFormatInfo { NumberDecimalSeparator = "." });
                    }
                    catch
                    {
                        retVal = default(decimal);
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Uses the given format as is; Convert treats a null provider as the current culture.
        /// Blank strings are not pre-checked but fail and give 0.
        /// </summary>
        public static decimal ToDecimal(object value, NumberFormatInfo numberFormatInfo)
        {
            decimal retVal = default(decimal);
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToDecimal(value, numberFormatInfo);
                }
                catch
                {
                    retVal = default(decimal);
                }
            }
            return retVal;
        }
        /// <summary>
        /// Checks one current-culture conversion, not the comma-then-dot attempts of
        /// ToDecimal(object), so the two can disagree on the same text.
        /// </summary>
        public static bool CanConvertToDecimal(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    Convert.ToDecimal(value);
                    retVal = true;
                }
                catch { }
            }
            return retVal;
        }
        /// <summary>
        /// Accepts strings equal to True or False in any case, and numbers, where any non-zero
        /// value is true; text such as "1" or "yes" fails and gives false.
        /// </summary>
        public static bool ToBoolean(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToBoolean(value);
                }
                catch
                {
                    retVal = false;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Null and DBNull become the empty string; other values are formatted with the current
        /// culture.
        /// </summary>
        public static string ToString(object value)
        {
            string retVal = string.Empty;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToString(value);
                }
                catch
                {
                    retVal = string.Empty;
                }
            }
            return retVal;
        }
        public static bool CanConvertToDateTime(object value)
        {
            bool retVal = false;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    Convert.ToDateTime(value);
                    retVal = true;
                }
                catch { }
            }
            return retVal;
        }
        /// <summary>
        /// Text is parsed with the current culture; missing or unreadable values give
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(object value)
        {
            DateTime retVal = DateTime.MinValue;
            if (value != null && value != DBNull.Value)
            {
                try
                {
                    retVal = Convert.ToDateTime(value);
                }
                catch
                {
                    retVal = DateTime.MinValue;
                }
            }
            return retVal;
        }
        #endregion

        #region FormatFileSize
        /// <summary>
        /// Each unit is 1024 times the previous one and the value shows up to two decimals with
        /// trailing zeros dropped: 1536 gives "1.5 KB" and 1048576 gives "1 MB". Sizes below 1024,
        /// negatives included, stay in bytes; long.MaxValue is about 8 EB, so the last branch
        /// covers the rest. The decimal mark follows the current culture.
        /// </summary>
        public static string FormatFileSize(long size)
        {
            if(size < 1024) // byte
            {
                return (size).ToString("F0") + " bytes";
            }
            else if (size < Math.Pow(1024, 2)) // kB
            {
                return (size / 1024d).ToString("0.##") + " KB";
            }
            else if (size < Math.Pow(1024, 3)) // mB
            {
                return (size / (Math.Pow(1024, 2))).ToString("0.##") + " MB";
            }
            else if (size < Math.Pow(1024, 4)) // gB
            {
                return (size / (Math.Pow(1024, 3))).ToString("0.##") + " GB";
            }
            else if (size < Math.Pow(1024, 5)) // tB
            {
                return (size / (Math.Pow(1024, 4))).ToString("0.##") + " TB";
            }
            else if (size < Math.Pow(1024, 6)) // pB
            {
                return (size / (Math.Pow(1024, 5))).ToString("0.##") + " PB";
            }
            else // eB
            {
                return (size / (Math.Pow(1024, 6))).ToString("0.##") + " EB";
            }
        }
        #endregion

        #region IsNull
        /// <summary>
        /// For a non-nullable value type the value can never be null, so the value itself is
        /// returned.
        /// </summary>
        public static T IsNull<T>(T value, T valueIfNull)
        {
            return value != null ? value : valueIfNull;
        }
        /// <summary>
        /// Picked for Nullable&lt;T&gt; arguments; an empty nullable yields the fallback.
        /// </summary>
        public static T IsNull<T>(T? value, T valueIfNull) where T : struct
        {
            return value.HasValue ? value.Value : valueIfNull;
        }
        /// <summary>
        /// Returns the value unchanged if it already is a T, otherwise tries Convert.ChangeType
        /// with the provider (null meaning current culture); null, DBNull or a failed conversion
        /// yields valueIfNull. Example: the string "42" with T int gives 42, while "abc" gives the
        /// fallback.
        /// </summary>
        public static T IsNull<T>(object value, T valueIfNull, IFormatProvider provider = null)
        {
            if (value != null && value != DBNull.Value)
            {
                if (value is T)
                {
                    return (T)value;
                }
                else
                {
                    try
                    {
                        return (T)Convert.ChangeType(value, typeof(T), provider);
                    }
                    catch
                    {
                        return valueIfNull;
                    }
                }
            }
            return valueIfNull;
        }
        #endregion

        #region Int Validator
        /// <summary>
        /// Requires at least one digit and nothing else, so "", "-5" and "1.5" are false. \d also
        /// matches non-ASCII Unicode digits, and $ allows one trailing newline. A null string
        /// throws from Regex.IsMatch.
        /// </summary>
        public static bool IsNumeric(this string value)
        {
            return Regex.IsMatch(value, @"^\d+$");
        }
        #endregion

        #region ByteToString Converter...
        /// <summary>
        /// Reverses XorBytes using the default byte, then reads the result as UTF-8.
        /// </summary>
        internal static string Restore(this byte[] value)
        {
            if (value == null)
            {
                throw new System.ArgumentNullException("value");
            }
            // A key of 0 makes XorBytes use its built-in byte; an empty array decodes to an empty
            // string.
            return System.Text.Encoding.UTF8.GetString(XorBytes(value, 0));
        }
        /// <summary>
        /// Decodes or Encodes the byte-array you pass in.
        /// </summary>
        /// <param name="data">The byte[] which to decode or encode.</param>
        /// <param name="key">The byte each byte is XORed with; if this value is 0 then the default value is used.</param>
        /// <returns>The decode or encoded value.</returns>
        private static byte[] XorBytes(byte[] data, byte key = 0)
        {
            // XOR with 0 would leave the data unchanged, so 0 stands for the built-in byte and
            // can't itself be used as a key.
            if (key == 0)
            {
                key = 0xB5;
            }
            if (data == null)
            {
                return data;
            }
            // Null and empty inputs are returned as the same reference, not copied.
            if (data.Length == 0)
            {
                return data;
            }
            // The result goes into a new array, so the input stays unchanged. Applying XorBytes twice
            // with the same byte restores the original.
            var result = new byte[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                // XOR of two bytes stays within 0 to 255, so Convert.ToByte never overflows; for
                // example 0x41 with key 0x01 gives 0x40, and a second XOR gives 0x41 again.
                result[i] = Convert.ToByte(data[i] ^ key);
            }
            return result;
        }
        #endregion
    }
}
