/*
 * Selects the Production or Testing gateway mode; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetGatewayMode
    {
        Unknown = 0, 
        Production = 1, 
        Testing = 2,
    }
}
