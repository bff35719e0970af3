/*
 * Shipment progress within a shipping order; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShippingOrderShipmentStatus
    {
        Unknown = 0, 
        ToBeLoaded = 1, 
        InProgress = 2, 
        OperationCompleted = 3
    }
}
