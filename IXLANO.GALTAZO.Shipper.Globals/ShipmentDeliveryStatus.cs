/*
 * Delivery outcome of a shipment, including Late and Pending; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentDeliveryStatus
    {
        Unknown = 0,
        NoDelivery = 1,
        LateDelivery = 2,
        OK = 3,
        Pending = 4,
    }
}
