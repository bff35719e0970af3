/*
 * Project states New through Completed, including Canceled and OnHold; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectStatus
    {
        Unknown = 0,
        New = 1,
        Canceled = 2,
        OnHold = 3,
        InProgress = 4,
        Delivered = 5,
        Completed = 6,
    }
}
