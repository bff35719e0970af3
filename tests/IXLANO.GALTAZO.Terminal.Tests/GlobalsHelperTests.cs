/*
 * Checks the Globals conversion, string, date and formatting helpers by feeding each one fixed
 * inputs and asserting the exact result it must give. The tests cover blank, null, DBNull,
 * malformed and out-of-range values. Helpers that deal with number formats get an explicit format
 * provider, or run inside InCommaCulture. InCommaCulture swaps the thread's current culture for a
 * comma-decimal copy and restores it afterwards, so a culture-following result and an invariant
 * one come out visibly different. The tests share no state beyond that temporary culture.
 */
using System;
using System.Globalization;
using IXLANO.GALTAZO.Shipper.Globals;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>Job 23: the Globals helpers.</summary>
    public class GlobalsHelperTests
    {
        /// <summary>
        /// Runs the action with a current culture that writes ',' as the decimal separator, so a
        /// helper that should be invariant shows it and one that should follow the culture shows that.
        /// </summary>
        private static void InCommaCulture(Action action)
        {
            // Kept so the finally block can put it back; otherwise later tests on the same thread
            // would silently run under the comma culture.
            CultureInfo previous = CultureInfo.CurrentCulture;
            // The invariant culture is read-only, so it is cloned to get a writable copy whose
            // other settings stay invariant.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            // The invariant group separator is ',', which would clash with the new decimal
            // separator, so grouping moves to '.'.
            comma.NumberFormat.NumberGroupSeparator = ".";
            try
            {
                CultureInfo.CurrentCulture = comma;
                // An assertion that fails inside the action throws out of it, and the finally
                // block still restores the culture.
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }

        [Fact]
        public void ConversionHelperGivesDefaultsInsteadOfThrowing()
        {
            // A well-formed value parses; every case after it must yield 0 instead of throwing.
            Assert.Equal(42, ConversionHelper.ToInt32("42", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32("  ", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32("abc", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32(null, CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32(DBNull.Value, CultureInfo.InvariantCulture));
            // 99999999999 is above int.MaxValue (2147483647), so the overflow must give 0 rather
            // than an exception.
            Assert.Equal(0, ConversionHelper.ToInt32("99999999999", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void OtherIntegerConvertersKeepTheirOwnBlankAndFormatRules()
        {
            // A format whose only change is '~' as the minus sign, so "~5" reads as -5 only if the
            // given provider is really used.
            NumberFormatInfo tildeMinus = new NumberFormatInfo { NegativeSign = "~" };
            Assert.Equal(-5, ConversionHelper.ToInt32("~5", tildeMinus));
            Assert.Equal(0, ConversionHelper.ToInt32(" ", tildeMinus));
            Assert.Equal(0, ConversionHelper.ToInt32(DBNull.Value, tildeMinus));
            // CanConvertToInt rejects blank text that ToInt32 turns into 0.
            Assert.False(ConversionHelper.CanConvertToInt("  "));
            Assert.False(ConversionHelper.CanConvertToInt(null));
            Assert.True(ConversionHelper.CanConvertToInt("12"));
            // 12345678901 is outside the int range, so ToLong must parse it as a 64-bit value.
            Assert.Equal(12345678901L, ConversionHelper.ToLong("12345678901"));
            Assert.Equal(0L, ConversionHelper.ToLong("  "));
            Assert.Equal(0f, ConversionHelper.ToFloat("  "));
        }

        [Fact]
        public void DoubleAndDecimalConvertersHonourTheDecimalSeparator()
        {
            NumberFormatInfo comma = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
            // With ',' as the decimal separator and '.' for grouping, "1,5" must mean one and a
            // half, not fifteen.
            Assert.Equal(1.5, ConversionHelper.ToDouble("1,5", comma));
            Assert.Equal(1.5, ConversionHelper.ToDouble("1.5", CultureInfo.InvariantCulture));
            // The decimal extension converts a decimal value directly, with no text parsing
            // involved.
            Assert.Equal(2.5, 2.5m.ToDouble(CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToDouble("  ", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToDouble("x", CultureInfo.InvariantCulture));
            // ToDecimal tries ',' first and '.' second.
            Assert.Equal(1.5m, ConversionHelper.ToDecimal("1,5"));
            Assert.Equal(1.5m, ConversionHelper.ToDecimal("1.5"));
            Assert.Equal(0m, ConversionHelper.ToDecimal("x"));
            // DBNull is treated like a missing value and gives 0m.
            Assert.Equal(0m, ConversionHelper.ToDecimal(DBNull.Value));
            // The overload with a number format has no second attempt.
            Assert.Equal(0m, ConversionHelper.ToDecimal("1.5", new NumberFormatInfo { NumberDecimalSeparator = "," }));
        }

        [Fact]
        public void BooleanStringAndDateConvertersFallBackToTheirDefaults()
        {
            Assert.True(ConversionHelper.ToBoolean("True"));
            // Any non-zero number counts as true and zero as false, while text must be a boolean
            // literal, so "yes" gives false.
            Assert.True(ConversionHelper.ToBoolean(5));
            Assert.False(ConversionHelper.ToBoolean(0));
            Assert.False(ConversionHelper.ToBoolean("yes"));
            Assert.False(ConversionHelper.ToBoolean(DBNull.Value));
            // Both null and DBNull become the empty string, never null.
            Assert.Equal(string.Empty, ConversionHelper.ToString(null));
            Assert.Equal(string.Empty, ConversionHelper.ToString(DBNull.Value));
            Assert.Equal("5", ConversionHelper.ToString(5));
            // Every failed date conversion gives DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, ConversionHelper.ToDateTime(null));
            Assert.Equal(DateTime.MinValue, ConversionHelper.ToDateTime(DBNull.Value));
            Assert.Equal(DateTime.MinValue, ConversionHelper.ToDateTime("not a date"));
        }

        /// <summary>
        /// Units step by 1024: 1023 stays in bytes, 1536 is 1.5 × 1024 and gives "1,5 KB", 1048576
        /// is 1024² and gives a whole "1 MB", and 1073741824 × 3 / 2 (computed in long) is 1.5 GB.
        /// A negative size stays in bytes.
        /// </summary>
        [Theory]
        [InlineData(-5L, "-5 bytes")]
        [InlineData(1023L, "1023 bytes")]
        [InlineData(1536L, "1,5 KB")]
        [InlineData(1048576L, "1 MB")]
        [InlineData(1073741824L * 3 / 2, "1,5 GB")]
        public void FormatFileSizeUsesBinaryUnitsInTheCurrentCulture(long size, string expected)
        {
            // Run under the comma culture, so the ',' in the expected text proves the size follows
            // the current culture.
            InCommaCulture(() => Assert.Equal(expected, ConversionHelper.FormatFileSize(size)));
        }

        [Fact]
        public void IsNullAndIsNumericFollowTheirMatchingRules()
        {
            // The type argument is spelled out because a bare null gives the compiler nothing to
            // infer from.
            Assert.Equal("x", ConversionHelper.IsNull<string>(null, "x"));
            Assert.Equal("a", ConversionHelper.IsNull("a", "x"));
            Assert.Equal(5, ConversionHelper.IsNull<int>((int?)null, 5));
            Assert.Equal(3, ConversionHelper.IsNull<int>((int?)3, 5));
            Assert.Equal(9, ConversionHelper.IsNull<int>((object)9, 0));
            // The object overload converts the text "42" through the provider; text it can't
            // convert falls back to the default, 7.
            Assert.Equal(42, ConversionHelper.IsNull<int>((object)"42", 0, CultureInfo.InvariantCulture));
            Assert.Equal(7, ConversionHelper.IsNull<int>((object)"abc", 7, CultureInfo.InvariantCulture));
            Assert.Equal(7, ConversionHelper.IsNull<int>(DBNull.Value, 7));
            // Only ASCII digits pass: a leading zero is fine, but a sign, a decimal point or a
            // space fails, empty text is false, and null throws.
            Assert.True("0123".IsNumeric());
            Assert.False("".IsNumeric());
            Assert.False("-1".IsNumeric());
            Assert.False("1.5".IsNumeric());
            Assert.False(" 12".IsNumeric());
            Assert.Throws<ArgumentNullException>(() => ((string)null).IsNumeric());
        }

        [Fact]
        public void AppendHelpersSkipBlankTextAndSeparateOnlyNonEmptyStrings()
        {
            // Appending to empty text adds no leading newline.
            Assert.Equal("a", "".AppendLine("a"));
            Assert.Equal("a" + Environment.NewLine + "b", "a".AppendLine("b"));
            // Whitespace-only text to append is skipped entirely, with no separator added.
            Assert.Equal("a", "a".AppendLine("  "));
            Assert.Equal(string.Empty, ((string)null).AppendLine(null));
            // The default separator is ','.
            Assert.Equal("a,b", "a".AppendWithSeparator("b"));
            Assert.Equal("b", ((string)null).AppendWithSeparator("b", ";"));
            Assert.Equal("a", "a".AppendWithSeparator("  "));
            Assert.Equal(string.Empty, ((string)null).NullToEmpty());
            Assert.Equal("ab\r\n\tc", "a\u0001b\r\n\tc\u007F".RemoveInvisibleControlCharacters());
            // Whitespace-only input comes back empty.
            Assert.Equal(string.Empty, "   ".RemoveInvisibleControlCharacters());
            Assert.Equal(string.Empty, ((string)null).RemoveInvisibleControlCharacters());
        }

        [Fact]
        public void LengthLimitersTrimOrDropSpacesOnlyAsDocumented()
        {
            // The text is trimmed before it is cut: "  abc  " becomes "abc" and then "ab". A limit
            // of -1 only trims.
            Assert.Equal("ab", "  abc  ".MaxLength(2));
            Assert.Equal("abc", "  abc  ".MaxLength(-1));
            Assert.Equal(string.Empty, ((string)null).MaxLength(3));
            // Spaces go only when the value is over the limit.
            Assert.Equal("040 12", "040 12".MaxLengthPhoneNumber(10));
            // "040 123 4567" is 12 characters; dropping the spaces leaves exactly 10 digits.
            Assert.Equal("0401234567", "040 123 4567".MaxLengthPhoneNumber(10));
            // Without spaces this is 11 digits, which are then cut to the first 10.
            Assert.Equal("0401234567", "040 123 45678".MaxLengthPhoneNumber(10));
            Assert.Null(((string)null).MaxLengthPhoneNumber(5));
            // "00 100" is 6 characters, over 5, so the space is dropped, giving "00100".
            Assert.Equal("00100", "00 100".MaxLengthZIP(5));
            Assert.Equal("Abc", "abc".FirstLetterToUpper());
            Assert.Equal("A", "a".FirstLetterToUpper());
            Assert.Equal(string.Empty, "".FirstLetterToUpper());
            Assert.Null(((string)null).FirstLetterToUpper());
        }

        [Fact]
        public void FixedLengthConvertersPadAndTruncateFromTheRightSide()
        {
            // Text is padded with spaces on the right and, when too long, keeps its leftmost
            // characters.
            Assert.Equal("ab  ", "ab".ToFixedLengthString(4));
            Assert.Equal("abc", "abcdef".ToFixedLengthString(3));
            // A null string counts as empty and is filled entirely with the pad character.
            Assert.Equal("**", ((string)null).ToFixedLengthString(2, '*'));
            // Numbers are padded with leading zeros, but truncation keeps the leftmost digits:
            // "12345" becomes "123".
            Assert.Equal("007", "7".ToFixedLengthNumber(3));
            Assert.Equal("123", "12345".ToFixedLengthNumber(3));
            Assert.Equal("007", 7.ToFixedLengthNumber(3));
            Assert.Equal("123", 12345.ToFixedLengthNumber(3));
            // An int passed to ToFixedLengthString is padded like text, with trailing spaces.
            Assert.Equal("12  ", 12.ToFixedLengthString(4));
            Assert.Throws<NullReferenceException>(() => ((object)null).ToFixedLengthNumber(3));
        }

        [Fact]
        public void FixedLengthFieldsOverwriteExactlyTheirAreaAndPadShortTargets()
        {
            // "AB" is shorter than position 5, so it is padded with spaces up to position 5 before
            // "007" is written there.
            Assert.Equal("AB   007", "AB".AppendNumberToFixedLengthString(7, 5, 3));
            // Only indexes 2 to 4 ("CDE") are replaced, by 42 zero-padded to three digits; the
            // rest is kept.
            Assert.Equal("AB042FGH", "ABCDEFGH".AppendNumberToFixedLengthString(42, 2, 3));
            Assert.Equal("AB123FGH", "ABCDEFGH".AppendNumberToFixedLengthString(12345, 2, 3));
            Assert.Equal("ABxy FGH", "ABCDEFGH".AppendTextToFixedLengthString("xy", 2, 3));
            // A null target is padded to index 1, then "hello" is cut to the 3-character field,
            // giving "hel".
            Assert.Equal(" hel", ((string)null).AppendTextToFixedLengthString("hello", 1, 3));
            // Null text fills its field with three spaces.
            Assert.Equal("AB   ", "AB".AppendTextToFixedLengthString(null, 2, 3));
        }

        [Fact]
        public void SubStringAndSplitNeverReadPastTheEnd()
        {
            // A length running past the end is clipped, and a start past the end gives empty text.
            Assert.Equal("ef", "abcdef".SubStringWithValidation(4, 10));
            Assert.Equal(string.Empty, "abcdef".SubStringWithValidation(10, 2));
            Assert.Equal("cdef", "abcdef".SubStringWithValidation(2));
            Assert.Equal(string.Empty, "abcdef".SubStringWithValidation(10));
            Assert.Equal(string.Empty, ((string)null).SubStringWithValidation(1, 2));
            // Chunks of 4 with up to 5 pieces: "abcdefghij" yields only 3 pieces, the last one
            // shorter.
            Assert.Equal(new[] { "abcd", "efgh", "ij" }, "abcdefghij".SplitToArray(5, 4));
            // With at most 2 pieces, the remainder "ij" is dropped.
            Assert.Equal(new[] { "abcd", "efgh" }, "abcdefghij".SplitToArray(2, 4));
            Assert.Equal(new[] { "" }, "".SplitToArray(3, 4));
            // Null input gives an array holding a single null.
            Assert.Equal(new string[] { null }, ((string)null).SplitToArray(3, 4));
        }

        [Fact]
        public void RelativeDateStringsNameDirectionPartsAndPlurals()
        {
            // With the flag set, only the largest unit appears: 3 days 2 hours back reads "3 days
            // ago".
            Assert.Equal("3 days ago", DateTime.Now.AddDays(-3).AddHours(-2).ToRelativeDateString(true));
            Assert.Equal("2 hours from now", DateTime.Now.AddHours(2).AddMinutes(30).ToRelativeDateString(true));
            // Without the flag, every non-zero part is listed in singular or plural form, followed
            // by the suffix.
            Assert.Equal("1 day, 2 hours, 1 minute, 5 seconds ago", new TimeSpan(1, 2, 1, 5).ToRelativeDateString(false, " ago"));
            Assert.Equal("2 hours", new TimeSpan(0, 2, 30, 0).ToRelativeDateString(true));
            // Half a second counts as "right now".
            Assert.Equal("right now", TimeSpan.FromMilliseconds(500).ToRelativeDateString(false, " ago"));
            // The short form marks a negative span with '-' only when no suffix gives the direction.
            string negative = TimeSpan.FromSeconds(-5).ToRelativeTimeStringShort(false, "");
            // Only the two ends of the text are checked.
            Assert.StartsWith("-", negative);
            Assert.EndsWith("5 s", negative);
            Assert.Equal("5 s ago", TimeSpan.FromSeconds(-5).ToRelativeTimeStringShort(false, " ago"));
            Assert.Equal("right now", TimeSpan.Zero.ToRelativeTimeStringShort(false, " ago"));
            // 20 days back or ahead: one of the two crosses a month end on any day, and stays in days.
            Assert.Equal("20 d ago", TimeSpan.FromDays(-20).ToRelativeTimeStringShort(true, " ago"));
            Assert.Equal("20 d", TimeSpan.FromDays(20).ToRelativeTimeStringShort(true, null));
            // Forty days is past a month: without a suffix it reads "> 1 month", and with " ago"
            // it reads "over a month ago".
            Assert.Equal("> 1 month", TimeSpan.FromDays(40).ToRelativeTimeStringShort(true, null));
            Assert.Equal("over a month ago", TimeSpan.FromDays(-40).ToRelativeTimeStringShort(true, " ago"));
        }

        [Fact]
        public void AddressesAndTerminalsAreEqualOnlyWhenTheirFieldsAre()
        {
            var address = new IXLANO.GALTAZO.Shipper.Globals.Models.Address { CompanyName = "ab", AddressLine1 = "c" };
            Assert.True(address.Equals(new IXLANO.GALTAZO.Shipper.Globals.Models.Address { CompanyName = "ab", AddressLine1 = "c" }));
            // "ab"+"c" and "a"+"bc" join to the same text, so equality must compare the fields one
            // by one.
            Assert.False(address.Equals(new IXLANO.GALTAZO.Shipper.Globals.Models.Address { CompanyName = "a", AddressLine1 = "bc" }));
            Assert.False(address.Equals(null));
            var terminal = new IXLANO.GALTAZO.Shipper.Globals.Models.Terminal { ID = 1, Name = "2 North" };
            Assert.True(terminal.Equals(new IXLANO.GALTAZO.Shipper.Globals.Models.Terminal { ID = 1, Name = "2 North" }));
            // The ID and name concatenate to "12 North" in both objects, yet the fields differ, so
            // the objects must not be equal.
            Assert.False(terminal.Equals(new IXLANO.GALTAZO.Shipper.Globals.Models.Terminal { ID = 12, Name = " North" }));
        }

        [Fact]
        public void InvariantFormattersIgnoreTheCurrentCulture()
        {
            InCommaCulture(() =>
            {
                // Even under the comma culture the amount gets '.' and two decimals.
                Assert.Equal("12.50", 12.5m.ToRewizorAmountString());
                // 1234.567 rounds to 1234.57, with no group separator.
                Assert.Equal("1234.57", 1234.567m.ToRewizorAmountString());
                Assert.Equal("2024-03-05T07:08:09", new DateTime(2024, 3, 5, 7, 8, 9).ToUrlQueryString());
            });
            // Run outside InCommaCulture: digits, '.' and ',' survive, while '+', spaces,
            // parentheses and letters are dropped.
            Assert.Equal("358401.234,5", "Tel +358 (40) 1.234,5".RemoveNonNumbers());
            Assert.Throws<NullReferenceException>(() => ((string)null).RemoveNonNumbers());
        }

        [Fact]
        public void JoinToStringDistinctTrimsDropsEmptiesAndSplitsOnRequest()
        {
            // Items are trimmed, empty ones dropped and duplicates removed case-sensitively, so
            // "b" and "B" both stay, in order of first appearance.
            Assert.Equal("a,b,B", new[] { " a", "b", "", "a ", "B" }.JoinToStringDistinct(","));
            // Without splitting, "a,b" counts as a single item, so "b" appears twice in the
            // output.
            Assert.Equal("a,b,b", new[] { "a,b", "b" }.JoinToStringDistinct(","));
            // With splitting on the join separator, the parts are trimmed and deduplicated across
            // all items, giving "a,b,c".
            Assert.Equal("a,b,c", new[] { "a,b", "b", " c , ,a" }.JoinToStringDistinct(",", true));
            // Items are split on ';' but joined with ", ".
            Assert.Equal("a, b", new[] { "a;b", "b" }.JoinToStringDistinct(", ", true, new[] { ";" }));
            Assert.Equal("a,b", new[] { "a,b", null, "b" }.JoinToStringDistinct(",", true));
        }

        [Fact]
        public void FormatForCodeEmbeddingWritesUnpaddedHexInBraces()
        {
            // Bytes are written in upper-case hex with no zero padding, under the default name
            // "token".
            Assert.Equal("byte[] token = {0xA, 0xFF, 0x0};", new byte[] { 0x0A, 0xFF, 0x00 }.FormatForCodeEmbedding());
            Assert.Equal("byte[] key = {};", new byte[0].FormatForCodeEmbedding("key"));
            // Null writes the same empty braces as an empty array.
            Assert.Equal("byte[] token = {};", ((byte[])null).FormatForCodeEmbedding());
        }
    }
}
