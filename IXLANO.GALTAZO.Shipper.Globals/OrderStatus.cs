/*
 * Order states from New through Completed; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum OrderStatus
    {
        Unknown = 0,
        New = 1,
        InProgress = 2,
        Delivered = 3,
        Completed = 4,
    }
}
