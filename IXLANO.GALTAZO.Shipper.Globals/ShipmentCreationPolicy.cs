/*
 * Whether creating shipments outside sales orders is allowed, warned about or disabled; default
 * Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentCreationPolicy
    {
        Unknown = 0,
        None = 1,
        WarnIfShipmentCreationIsAttemptedOutsideSalesOrders = 2,
        DisableShipmentCreationOutsideSalesOrders = 3,
    }
}
