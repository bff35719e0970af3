/*
 * Whether shipments are auto-routed through a terminal; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalAutoRoutingPolicy
    {
        Unknown = 0, 
        DoNotAutoRouteViaTerminal = 1,
        AutoRouteViaTerminal = 2,
    }
}
