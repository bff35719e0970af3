/*
 * Geocoding outcome states, Pending to NotApplicable; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GeocodingStatus
    {
        Unknown = 0,
        Pending = 1,
        NotVerified = 2,
        Verified = 3,
        NotApplicable = 4,
    }
}
