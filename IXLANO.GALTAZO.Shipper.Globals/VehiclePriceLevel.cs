/*
 * Vehicle price levels; both Unknown and Unspecified carry the value 1.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehiclePriceLevel
    {
        Unknown = 1, 
		Unspecified = 1,
    }
}
