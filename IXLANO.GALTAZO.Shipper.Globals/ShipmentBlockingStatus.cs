/*
 * Shipment blocking state: None, Halted or Cleared; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentBlockingStatus
    {
        Unknown = 0, 
        None = 1, 
        Halted = 2,
        Cleared = 3,
    }
}
