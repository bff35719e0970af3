/*
 * Pickup outcome of a shipment, including Late and Pending; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentPickupStatus
    {
        Unknown = 0,
        NoPickup = 1,
        LatePickup = 2,
        OK = 3,
        Pending = 4,
    }
}
