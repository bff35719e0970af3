/*
 * Allocation kinds: Other, TerminalEntry and TerminalDeparture; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ResourceAllocationType
    {
        Unknown = 0,
        Other = 1,
        TerminalEntry = 2,
        TerminalDeparture = 3,
    }
}
