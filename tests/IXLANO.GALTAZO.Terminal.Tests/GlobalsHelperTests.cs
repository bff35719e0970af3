using System.Globalization;
using IXLANO.GALTAZO.Shipper.Globals;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>Job 23: the Globals helpers.</summary>
    public class GlobalsHelperTests
    {
        [Fact]
        public void ConversionHelperGivesDefaultsInsteadOfThrowing()
        {
            Assert.Equal(42, ConversionHelper.ToInt32("42", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32("  ", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32("abc", CultureInfo.InvariantCulture));
            Assert.Equal(0, ConversionHelper.ToInt32(null, CultureInfo.InvariantCulture));
        }
    }
}
