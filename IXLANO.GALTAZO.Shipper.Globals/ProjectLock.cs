/*
 * Whether a project locks its estimations and accounting date; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectLock
    {
        Unknown = 0,
        None = 1,
        LockEstimationsAndAccountingDate = 2,
    }
}
