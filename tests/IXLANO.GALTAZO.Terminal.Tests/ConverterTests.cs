/*
 * Calls each converter directly, with object as the target type, a null parameter and the
 * invariant culture, and compares the boxed result. Assert.Equal(false, result) therefore passes
 * only when the converter returns a real bool, not a string or null. The tests pin which inputs
 * count as worth showing, which count as negated, which count as warnings, and which colours the
 * pages use for scan, transaction and list states.
 */
using System.Collections.Generic;
using System.Globalization;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Terminal.Converters;
using Xamarin.Forms;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// The converters that carry a rule the pages show: what is visible, enabled or coloured.
    /// </summary>
    public class ConverterTests
    {
        /// <summary>
        /// Single-value form; the multi-value overload below takes its inputs as params, so a test
        /// can list the bound values inline.
        /// </summary>
        private static object Convert(IValueConverter converter, object value)
        {
            return converter.Convert(value, typeof(object), null, CultureInfo.InvariantCulture);
        }

        private static object Convert(IMultiValueConverter converter, params object[] values)
        {
            return converter.Convert(values, typeof(object), null, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ShowConverters_OnlyValuesWorthShowingAreTrue()
        {
            // An attachment badge and the order counters show only for a count or ID above zero.
            IntToBoolConverter intToBool = new IntToBoolConverter();
            Assert.Equal(false, Convert(intToBool, 0));
            Assert.Equal(true, Convert(intToBool, 2));
            // An unbound null gives false rather than throwing.
            Assert.Equal(false, Convert(intToBool, null));

            ToBooleanConverter toBoolean = new ToBooleanConverter();
            // Zero of any numeric type, a blank string, false and null all count as false; a
            // non-zero number, a non-blank string and any other object count as true.
            Assert.Equal(false, Convert(toBoolean, null));
            Assert.Equal(false, Convert(toBoolean, 0));
            Assert.Equal(true, Convert(toBoolean, 1001));
            Assert.Equal(false, Convert(toBoolean, 0.0));
            Assert.Equal(false, Convert(toBoolean, " "));
            Assert.Equal(true, Convert(toBoolean, "Error"));
            Assert.Equal(false, Convert(toBoolean, false));
            Assert.Equal(true, Convert(toBoolean, new object()));
        }

        [Fact]
        public void InverseConverters_NegateBoolsBothWays_AndTreatOtherValuesAsFalse()
        {
            // Both classes must give identical answers, so the same assertions run over each.
            foreach (IValueConverter converter in new IValueConverter[] { new InverseBoolConverter(), new InvertedToBooleanConverter() })
            {
                Assert.Equal(false, Convert(converter, true));
                Assert.Equal(true, Convert(converter, false));
                // null is treated as false, so its negation is true.
                Assert.Equal(true, Convert(converter, null));
                // ConvertBack negates as well, so a two-way binding writes back the opposite of
                // what the control shows.
                Assert.Equal(false, converter.ConvertBack(true, typeof(bool), null, CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void AllEqualZeroToColor_WarnsOnlyWhenTheScanMatchedNothing()
        {
            AllEqualZeroToColorConverter converter = new AllEqualZeroToColorConverter();

            // The warning colour appears only when both values are 0; one non-zero value is enough
            // to give Color.Default.
            Assert.Equal(Color.OrangeRed, Convert(converter, 0, 0));
            Assert.Equal(Color.Default, Convert(converter, 5001, 50011));
            Assert.Equal(Color.Default, Convert(converter, 0, 50011));
            // Values not bound yet are no warning.
            Assert.Equal(Color.Default, Convert(converter, 0, null));
        }

        [Fact]
        public void AnyValidationError_TrueWhenAnyErrorsListHoldsAMessage()
        {
            AnyValidationErrorMultiConverter converter = new AnyValidationErrorMultiConverter();

            // Null entries are skipped and empty lists count as no error, so false comes back; one
            // message in any list gives true.
            Assert.Equal(false, Convert(converter, new List<string>(), null, new List<string>()));
            Assert.Equal(true, Convert(converter, new List<string>(), new List<string> { "CBM cannot be empty or less than 0." }));
        }

        [Fact]
        public void CategoryToVisibility_ZoneButtonOnlyForEntryAndZoneTransfer()
        {
            TerminalTransactionCategoryToVisibilityConverter converter = new TerminalTransactionCategoryToVisibilityConverter();

            // Only the entry and zone-transfer categories show the zone button; other categories
            // and null hide it.
            Assert.Equal(true, Convert(converter, TerminalTransactionCategory.TerminalEntry));
            Assert.Equal(true, Convert(converter, TerminalTransactionCategory.TerminalZoneTransfer));
            Assert.Equal(false, Convert(converter, TerminalTransactionCategory.TerminalDeparture));
            Assert.Equal(false, Convert(converter, TerminalTransactionCategory.InventoryAudit));
            Assert.Equal(false, Convert(converter, null));
        }

        [Fact]
        public void StatusColours_EachStatusItsOwnColour_NotEvaluatedUncoloured()
        {
            foreach (IValueConverter converter in new IValueConverter[] { new ScanStatusToBackGroundColorConverter(), new ScanStatusToLightBackGroundColorConverter() })
            {
                // Relies on Color's value equality inside the HashSet; two converters returning
                // the same colour for different statuses would shrink the count below 4.
                object notMatched = Convert(converter, ScanMatchStatus.NotMatched);
                object partial = Convert(converter, ScanMatchStatus.PartialMatch);
                object matched = Convert(converter, ScanMatchStatus.Matched);

                // Three different colours, none of them the uncoloured one.
                Assert.Equal(4, new HashSet<object> { notMatched, partial, matched, Color.Transparent }.Count);
                // A status that has not been evaluated yet gets Transparent, the same colour the
                // set above keeps apart from the three status colours.
                Assert.Equal(Color.Transparent, Convert(converter, ScanMatchStatus.None));
            }

            // Audit zones: being counted, done, not begun.
            TransactionStatusToColorConverter status = new TransactionStatusToColorConverter();
            // Only requires Open and Completed to differ, without fixing either colour, while
            // Draft must stay uncoloured.
            Assert.NotEqual(Convert(status, TerminalTransactionStatus.Open), Convert(status, TerminalTransactionStatus.Completed));
            Assert.Equal(Color.Transparent, Convert(status, TerminalTransactionStatus.Draft));
        }

        [Fact]
        public void ListInfo_OrderWithOpenTransactionIsHighlighted()
        {
            IntToListInfoSymbolConverter symbol = new IntToListInfoSymbolConverter();
            // 9001 stands for an order with an open transaction and 0 for none; the only
            // requirement is that their symbols differ.
            Assert.NotEqual(Convert(symbol, 9001), Convert(symbol, 0));

            // All four colours are set, so a result from the wrong pair would show; here the light
            // pair is the one returned.
            IntToListInfoBackgroundColorConverter colour = new IntToListInfoBackgroundColorConverter
            {
                LightHighlight = Color.Gold,
                LightNormal = Color.White,
                DarkHighlight = Color.DarkGoldenrod,
                DarkNormal = Color.Black
            };
            Assert.Equal(Color.Gold, Convert(colour, 9001));
            Assert.Equal(Color.White, Convert(colour, 0));
        }
    }
}
