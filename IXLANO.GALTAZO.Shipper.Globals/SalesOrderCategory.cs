/*
 * Sales order kinds: Transport, TerminalEntry or TerminalDeparture; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum SalesOrderCategory
    {
        Unknown = 0,
        Transport = 1,
        TerminalEntry = 2, 
        TerminalDeparture = 3
    }
}
