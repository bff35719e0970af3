/*
 * Shipping order states from New through Completed; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShippingOrderStatus
    {
        Unknown = 0,
        New = 1,
        Canceled = 2,
        InProgress = 3,
        Delivered = 4,
        Completed = 5
    }
}
