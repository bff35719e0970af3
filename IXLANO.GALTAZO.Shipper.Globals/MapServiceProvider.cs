/*
 * Map service choice, either None or GoogleMaps; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum MapServiceProvider
    {
        Unknown = 0,
		None = 1,
		GoogleMaps = 2,
    }
}
