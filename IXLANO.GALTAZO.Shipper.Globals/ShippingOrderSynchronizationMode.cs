/*
 * Whether a shipping order syncs with its project; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShippingOrderSynchronizationMode
    {
        Unknown = 0, 
        None = 1, 
        SyncWithProject = 2,
    }
}
