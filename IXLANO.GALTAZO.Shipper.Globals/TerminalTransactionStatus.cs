/*
 * Terminal transaction states, with Draft placed apart at 999; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalTransactionStatus
    {
        Unknown = 0, 
        Open = 1, 
        Completed = 2,
        Draft = 999
    }
}
