using IXLANO.GALTAZO.Shipper.Globals;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// Light tint of the same scan match colours, for text cells: not matched red, partly matched
    /// orange, matched green, not yet evaluated uncoloured.
    /// </summary>
    public class ScanStatusToLightBackGroundColorConverter : ScanStatusToBackGroundColorConverter
    {
        protected override Color ColorOf(ScanMatchStatus status)
        {
            switch (status)
            {
                case ScanMatchStatus.NotMatched:
                    return Color.MistyRose;
                case ScanMatchStatus.PartialMatch:
                    return Color.Moccasin;
                case ScanMatchStatus.Matched:
                    return Color.Honeydew;
            }

            return Color.Transparent;
        }
    }
}
