/*
 * Match result of a scan, from None at 0 up to Matched at 3.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ScanMatchStatus
    {
        None = 0,
        NotMatched = 1,
        PartialMatch = 2, 
        Matched = 3,
    }
}
