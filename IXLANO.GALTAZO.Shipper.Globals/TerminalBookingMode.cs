/*
 * Terminal booking channel, from None and Local to API or gateway.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalBookingMode
    {
        Unknown = 0, 
        None = 1, 
        Local = 2, 
        GaltazoAPI = 3, 
        GaltazoNetGateway = 4,
    }
}
