/*
 * Sets which move, to shipping order or project, changes shipment status.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentStatusChangePolicy
    {
        Unknown = 0, 
        ChangeWhenMovedToShippingOrder = 1,
        ChangeWhenMovedToProjectOrShippingOrder = 2,
    }
}
