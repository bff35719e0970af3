/*
 * Sales order states from New to Completed, with Draft placed apart at 999; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum SalesOrderStatus
    {
        Unknown = 0,
        New = 1,
        PriceOffer = 2,
        Canceled = 3,
        Accepted = 4,
        InProgress = 5,
        Delivered = 6,
        Completed = 7, 
        Draft = 999
    }
}
