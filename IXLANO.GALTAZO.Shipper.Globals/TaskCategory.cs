/*
 * Task kinds, with complaints at 100 and 101; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TaskCategory
    {
        Unknown = 0, 
        Unspecified = 1, 
        IncomingComplaint = 100, 
        OutgoingComplaint = 101,
    }
}
