/*
 * Shipment states New through Completed, with Draft placed apart at 999; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentStatus
    {
        Unknown = 0,
        New = 1,
        Canceled = 2,
        InProgress = 3,
        Delivered = 4,
        Completed = 5,
		Draft = 999,
    }
}
