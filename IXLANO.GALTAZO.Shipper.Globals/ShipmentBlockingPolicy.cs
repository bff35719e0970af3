/*
 * Either warns or halts when creating new shipments; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentBlockingPolicy
    {
        Unknown = 0,
        WarnIfCreatingNewShipments = 1,
        HaltIfCreatingNewShipments = 2,
    }
}
