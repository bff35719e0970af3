/*
 * Inventory audit states numbered 1 to 7, from New through Completed or Canceled; default 0 is
 * Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InventoryAuditStatus
    {
        Unknown = 0,
        New = 1,
        Active = 2,
        InProgress = 3,
        InReview = 4,
        Reviewed = 5,
        Completed = 6,
        Canceled = 7,
    }
}
