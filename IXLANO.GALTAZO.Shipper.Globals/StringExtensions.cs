using System;
using System.Linq;
using System.Globalization;

namespace IXLANO.GALTAZO.Shipper.Globals
{
	public static class StringExtensions
	{
		/// <summary>
		/// Extension method for removing the invisible (unknown) control characters from the string.
		/// </summary>
		/// <param name="str">The original string</param>
		/// <returns>The new string without the invisible control characters</returns>
		public static string RemoveInvisibleControlCharacters(this string str)
		{
			char[] allowedControlCharacters = new char[] { '\n', '\r', '\t' };
			if (!String.IsNullOrWhiteSpace(str))
			{
				// Newline, carriage return and tab are kept although Char.IsControl reports them.
				// A null, empty or whitespace-only input returns String.Empty, so whitespace-only
				// text is dropped too.
				return new string(str.Where(c => allowedControlCharacters.Contains(c) || !Char.IsControl(c)).ToArray());
			}
			else
				return String.Empty;
		}

		/// <summary>
		/// Extension method for concatenating strings in the sense of an AppendLine-function on StringBuilder.
		/// Inserts a line break only if the string already contains one or more characters.
		/// </summary>
		/// <param name="str">The already existing (ie. may empty) string</param>
		/// <param name="text">The new text to applend</param>
		/// <returns>The string</returns>
		public static string AppendLine(this string str, string text)
		{
			if (str == null)
				str = string.Empty;

			// Null, empty or whitespace-only text leaves str unchanged, so no stray line break is
			// added for a blank entry.
			if (!string.IsNullOrWhiteSpace(text))
			{
				//append a CRLF if the current string is not empty
				if (!string.IsNullOrEmpty(str) && str.Length > 0)
					str += Environment.NewLine;

				str += text;
			}

			return str;
		}

		/// <summary>
		/// Extension method for concatenating strings with a separator character.
		/// Inserts a separator only if the string already contains one or more characters.
		/// </summary>
		public static string AppendWithSeparator(this string str, string text, string separator = ",")
		{
			if (str == null)
				str = string.Empty;

			// Blank text is skipped entirely, so "a".AppendWithSeparator("  ") stays "a" and gets
			// no trailing separator.
			if (!string.IsNullOrWhiteSpace(text))
			{
				//append the separator if the current string is not empty
				if (!string.IsNullOrEmpty(str) && str.Length > 0)
					str += separator;

				str += text;
			}

			return str;
		}

		/// <summary>
		/// Extension method for converting a null string to string.empty.
		/// </summary>
		/// <param name="value">The original string</param>
		/// <returns>The original string that is not null</returns>
		public static string NullToEmpty(this string value)
		{
			if (string.IsNullOrEmpty(value))
				return string.Empty;

			return value;
		}

		/// <summary>
		/// Extension method for truncating the string to given length.
		/// </summary>
		/// <param name="str">The original string</param>
		/// <param name="maxLength">The maximum length to which the string object is truncated, -1 means no limit</param>
		/// <returns>The truncated string</returns>
		public static string MaxLength(this string str, int maxLength)
		{
			if (String.IsNullOrEmpty(str))
				return String.Empty;

			// The value is trimmed before the limit is applied, so "  abc  " with maxLength 2
			// gives "ab". A negative maxLength only trims.
			str = str.Trim();

			if (maxLength >= 0 && str.Length > maxLength)
				str = str.Substring(0, maxLength);

			return str;
		}

		/// <summary>
		/// Extension method for converting the first letter of the string
		/// to upper case. 
		/// </summary>
		/// <param name="str">The original string</param>
		/// <returns>The new string with the first character in uppper case</returns>
		public static string FirstLetterToUpper(this string str)
		{
			if (str == null)
				return null;

			// A one-character string goes through ToUpper, and an empty string comes back empty.
			if (str.Length > 1)
				return Char.ToUpper(str[0]) + str.Substring(1);

			return str.ToUpper();
		}

		/// <summary>
		/// Extension method for truncating the string to given length.
		///  - removes all space characters
		/// </summary>
		/// <param name="str">The original string</param>
		/// <returns>The truncated string</returns>
		public static string MaxLengthPhoneNumber(this string str, int maxLength)
		{
			//for phone number fields remove spaces first
			if (!String.IsNullOrEmpty(str) && str.Length > maxLength)
			{
				//remove all spaces
				str = str.Replace(" ", "");

				//if still too long then truncate
				if (str.Length > maxLength)
					str = str.Substring(0, maxLength);
			}

			// Spaces are removed only when the input is over the limit. A shorter value keeps its
			// spaces, and null stays null.
			return str;
		}

		/// <summary>
		/// Extension method for truncating the string to given length.
		///  - removes all space characters
		/// </summary>
		/// <param name="str">The original string</param>
		/// <returns>The truncated string</returns>
		public static string MaxLengthZIP(this string str, int maxLength)
		{
			//for zip fields remove spaces first
			if (!String.IsNullOrEmpty(str) && str.Length > maxLength)
			{
				//remove all spaces
				str = str.Replace(" ", "");

				//if still too long then truncate
				if (str.Length > maxLength)
					str = str.Substring(0, maxLength);
			}

			return str;
		}

		/// <summary>
		/// Extension method for inserting an integer value (as a fixed length string) to a target string on the specified start position.
		/// Input integer value is on the left padded with zeroes to match the specified length.
		/// </summary>
		/// <param name="str">Target string that value is inserted to</param>
		/// <param name="intValue">Integer value to insert</param>
		/// <param name="startPos">Start position (index, 0-based) where value is inserted to</param>
		/// <param name="length">Length of the area where value is inserted to</param>
		/// <returns>The original string with the source value inserted on the indicated position. The original string is unchanged if source value could not be inserted.</returns>
		public static string AppendNumberToFixedLengthString(this string str, int intValue, int startPos, int length)
		{
			char paddingChar = ' ';
			if (String.IsNullOrEmpty(str))
				str = String.Empty;

			// The int goes to ObjectExtensions.ToFixedLengthNumber and is left-padded with '0' to the
			// field length.
			string s = intValue.ToFixedLengthNumber(length, '0');
			// The target is space-padded out to the end of the field, so Substring cannot go out
			// of range. For example, "AB" with startPos 5 and length 3 becomes "AB   " followed by
			// the number.
			if (str.Length < (startPos + length))
				str = str.PadRight(startPos + length, paddingChar);

			// The field overwrites exactly length characters starting at startPos, and any text
			// after the field is kept.
			str = String.Format("{0}{1}{2}", str.Substring(0, startPos), s, str.Substring(startPos + length));
			return str;
		}

		/// <summary>
		/// Extension method for inserting a string value (as a fixed length string) to a target string on the specified start position. 
		/// Input value is r-padded with spaces to match the specified length.
		/// </summary>
		/// <param name="str">Target string the value is inserted to</param>
		/// <param name="value">The string value to append</param>
		/// <param name="startPos">Start position (index, 0-based) where the string value is inserted to</param>
		/// <param name="length">Length of the area the value is inserted to</param>
		/// <returns>The original string with the source value inserted on the indicated position. The original string is unchanged if source value could not be inserted.</returns>
		public static string AppendTextToFixedLengthString(this string str, string value, int startPos, int length)
		{
			char paddingChar = ' ';
			if (string.IsNullOrEmpty(str))
				str = string.Empty;

			if (string.IsNullOrEmpty(value))
				value = string.Empty;

			// get fixed length string
			value = value.ToFixedLengthString(length, paddingChar);

			// The target is space-padded out to the end of the field so the Substring calls stay
			// in range. Text past the field is kept and only the field itself is overwritten.
			if (str.Length < (startPos + length))
				str = str.PadRight(startPos + length, paddingChar);

			str = String.Format("{0}{1}{2}", str.Substring(0, startPos), value, str.Substring(startPos + length));
			return str;
		}


		/// <summary>
		/// Extension method for converting the value of this string instance to a string with a fixed length. 
		/// </summary>
		/// <param name="str">Original string value</param>
		/// <param name="length">Length of the converted string, string is truncated if longer than length or r-padded with paddingChar if shorter</param>
		/// <param name="paddingChar">Character used for string padding only if necessary</param>
		/// <returns>A string representation of the value of this instance with a specified length</returns>
		public static string ToFixedLengthString(this string str, int length, char paddingChar = ' ')
		{
			if (String.IsNullOrEmpty(str))
				str = String.Empty;

			//is the original length of the string equal, smaller or larger than desired length
			if (str.Length > length)
				str = str.Substring(0, length);
			else if (str.Length < length)
				str = str.PadRight(length, paddingChar);

			return str;
		}

		/// <summary>
		/// Extension method for converting the value of this string instance to a number with a fixed length. 
		/// </summary>
		/// <param name="str">Original string value</param>
		/// <param name="length">Length of the converted string, string is truncated if longer than length or l-padded with paddingChar ('0') if shorter</param>
		/// <param name="paddingChar">Character used for string padding only if necessary, always '0'.</param>
		/// <returns>A string representation of the numerical value of this instance with a specified length</returns>
		public static string ToFixedLengthNumber(this string str, int length, char paddingChar = '0')
		{
			if (String.IsNullOrEmpty(str))
				str = String.Empty;

			// An oversized value is cut from the left end, so the trailing digits are lost. For
			// example, "12345" with length 3 gives "123".
			if (str.Length > length)
				str = str.Substring(0, length);
			else if (str.Length < length)
				str = str.PadLeft(length, paddingChar);

			return str;
		}

		/// <summary>
		/// Extension method for extracting a substring from the source.
		/// Does full validation on startindex and length values. Avoids exception by returning String.Empty if invalid input.
		/// </summary>
		/// <param name="input">The source string where the substring is returned from. String.Empty if null</param>
		/// <param name="startindex">The index (0-based) where substring starts</param>
		/// <returns>The extracted substring or String.Empty if inputs are invalid or source string is null</returns>
		public static string SubStringWithValidation(this string input, int startindex)
		{
			if (input != null)
			{
				int len = input.Length;
				// Passes the remaining length, so a startindex beyond the end gives a negative
				// length, and the call then returns String.Empty.
				return input.SubStringWithValidation(startindex, len - startindex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Extension method for extracting a substring from the source with length validation.
		/// Avoids exception by returning String.Empty if invalid input.
		/// </summary>
		/// <param name="input">The source string where the substring is returned from. String.Empty if null</param>
		/// <param name="startindex">The index (0-based) where substring starts</param>
		/// <param name="length">The length of the substring</param>
		/// <returns>The extracted substring or String.Empty if inputs are invalid or source string is null</returns>
		public static string SubStringWithValidation(this string input, int startindex, int length)
		{
			if (input != null)
			{
				int len = input.Length;

				// Length is clamped to the characters left after startindex, so "abcdef" with (4,
				// 10) gives "ef". A negative startindex is not checked here.
				if (length > len - startindex)
					length = len - startindex;

				if (length > 0)
					return input.Substring(startindex, length);
			}
			return string.Empty;
		}

		/// <summary>
		/// Splits the string into pieces by specified max length. Returns indicated number of pieces. 
		/// Returns single piece in case of empty input string.
		/// </summary>
		/// <param name="value">Input string to split</param>
		/// <param name="maxPieces">How many pieces at max are returned</param>
		/// <param name="maxPieceLength">Max length of one piece</param>
		/// <returns></returns>
		public static string[] SplitToArray(this string value, int maxPieces, int maxPieceLength)
		{
			// Null or empty input returns a one-element array holding that same null or empty
			// value, not an empty array.
			if (string.IsNullOrEmpty(value))
				return new string[] { value };

			int total = value.Length;
			// Each piece except the last is maxPieceLength long. For example, 10 chars with max 4
			// give ceil(2.5) = 3 pieces of 4, 4 and 2.
			int nmbPieces = (int)Math.Ceiling((decimal)total / maxPieceLength);

			// split array
			string[] strArray = new string[nmbPieces];

			int len = total;
			for (int i = 0; i < nmbPieces; i++)
			{
				int readingLength = Math.Min(len, maxPieceLength);
				int start = maxPieceLength * i;
				strArray[i] = value.Substring(start, readingLength);
				len -= readingLength;
			}

			// Pieces beyond maxPieces are dropped, so the surplus text is lost.
			return strArray.Take(maxPieces).ToArray();
		}

		#region Date-Time string formatting

		/// <summary>
		/// Extension method for date-time format that returns a nice human readable representation.
		/// </summary>
		/// <param name="value">The date-time value</param>
		/// <param name="approximate">Only adds absolute smallest description of time that has passed (i.e. "2 months" instead of "2 months, 13 days, 1 second"</param>
		/// <returns>The human readable string</returns>
		public static string ToRelativeDateString(this DateTime value, bool approximate)
		{
			//display from now if value is later than current date time, ago otherwise
			string agoOrFromNow = value > DateTime.Now ? " from now" : " ago";

			//make the value timespan positive as the text is formed using pluralization, ie "1 day" or "2 days"
			//Math.Abs will break when it's Int64.MinValue but that's highly unlikely to happen.
			return new TimeSpan(Math.Abs(DateTime.Now.Subtract(value).Ticks)).ToRelativeDateString(approximate, agoOrFromNow);
		}

		/// <summary>
		/// Extension method for time span string that returns a nice human readable representation.
		/// </summary>
		/// <param name="value">The time span</param>
		/// <param name="approximate">Only adds absolute smallest description of time that has passed (i.e. "2 months" instead of "2 months, 13 days, 1 second"</param>
		/// <param name="suffix">Suffix that is appended to end of sentence</param>
		/// <returns>The human readable string</returns>
		public static string ToRelativeDateString(this TimeSpan value, bool approximate, string suffix = "")
		{
			var sb = new System.Text.StringBuilder();

			var timeDifference = value;

			// Parts are listed from largest to smallest. In approximate mode only the first
			// non-zero part is returned. Days are the largest unit, so there are no months.
			if (timeDifference.Days > 0)
			{
				sb.AppendFormat("{0} {1}", timeDifference.Days, timeDifference.Days > 1 ? "days" : "day");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (timeDifference.Hours > 0)
			{
				sb.AppendFormat("{0}{1} {2}", sb.Length > 0 ? ", " : string.Empty, timeDifference.Hours, timeDifference.Hours > 1 ? "hours" : "hour");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (timeDifference.Minutes > 0)
			{
				sb.AppendFormat("{0}{1} {2}", sb.Length > 0 ? ", " : string.Empty, timeDifference.Minutes, timeDifference.Minutes > 1 ? "minutes" : "minute");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (timeDifference.Seconds > 0)
			{
				sb.AppendFormat("{0}{1} {2}", sb.Length > 0 ? ", " : string.Empty, timeDifference.Seconds, timeDifference.Seconds > 1 ? "seconds" : "second");
				if (approximate)
					return sb.ToString() + suffix;
			}
			// A span under one second, or zero, gives "right now" with no suffix.
			if (sb.Length == 0)
				return "right now";

			sb.Append(suffix);
			return sb.ToString();
		}

		/// <summary>
		/// Extension method for time span string that returns a nice human readable representation.
		/// </summary>
		/// <param name="value">The time span</param>
		/// <param name="approximate">Only adds absolute smallest description of time that has passed (i.e. "2 months" instead of "2 months, 13 days, 1 second"</param>
		/// <param name="suffix">Suffix that is appended to end of sentence</param>
		/// <returns>The human readable string</returns>
		public static string ToRelativeTimeStringShort(this TimeSpan value, bool approximate, string suffix)
		{
			var sb = new System.Text.StringBuilder();

			//make the value timespan positive as the text is formed using pluralization, ie "1 day" or "2 days"
			//Math.Abs will break when it's Timespan.MinValue but that's highly unlikely to happen.
			var timeDifference = value.Duration();

			// Spans beyond a month either way are told as such before the day, hour, minute and
			// second parts are built.
			if (DateTime.Now.Add(value) > DateTime.Now.AddMonths(1))
			{
				//more than month in future
				sb.Append("> 1 month");
				return sb.ToString();
			}
			if (DateTime.Now.Add(value) < DateTime.Now.AddMonths(-1))
			{
				//more than a month ago
				sb.Append("over a month ago");
				return sb.ToString();
			}
			// The minus sign marks a negative span only when no suffix is given, since a suffix is
			// assumed to say the direction itself.
			if (value.TotalSeconds < 0 && String.IsNullOrWhiteSpace(suffix))
				sb.Append("-");

			if (timeDifference.Days > 0)
			{
				sb.AppendFormat("{0} {1}", timeDifference.Days, "d");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (timeDifference.Hours > 0)
			{
				sb.AppendFormat("{0}{1} {2}", sb.Length > 0 ? " " : string.Empty, timeDifference.Hours, "h");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (timeDifference.Minutes > 0)
			{
				sb.AppendFormat("{0}{1} {2}", sb.Length > 0 ? " " : string.Empty, timeDifference.Minutes, "m");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (timeDifference.Seconds > 0)
			{
				sb.AppendFormat("{0}{1} {2}", sb.Length > 0 ? " " : string.Empty, timeDifference.Seconds, "s");
				if (approximate)
					return sb.ToString() + suffix;
			}
			if (sb.Length == 0)
				return "right now";

			sb.Append(suffix);
			return sb.ToString();
		}

		#endregion

		public static string ToRewizorAmountString(this decimal amount)
		{
			// Two decimals with the invariant culture so the decimal separator is always '.', for
			// example 12.5 gives "12.50".
			return amount.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string ToUrlQueryString(this DateTime dateTime)
		{
			//ISO 8601 Date and Time Combined - YYYY - MM - DD T hh : mm : ss ss : ss
			return dateTime.ToString("s");
		}

		/// <summary>
		/// Extension method to get only the numbers from the string.
		/// </summary>
		/// <param name="s">An alphanumeric string</param>
		/// <returns>The numbers from a string</returns>
		public static string RemoveNonNumbers(this string s)
		{
			var output = new System.Text.StringBuilder();
			// A null string throws here. Dots and commas are kept along with the digits so decimal
			// separators survive.
			foreach (char c in s)
			{
				if ((Char.IsNumber(c)) || (c == '.') || (c == ','))
					output.Append(c);
			}
			return output.ToString();
		}
	}
}
