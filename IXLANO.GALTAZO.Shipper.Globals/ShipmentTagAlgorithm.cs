/*
 * Shipment tag algorithm, either GALTAZO or GSIN; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentTagAlgorithm
    {
        Unknown = 0, 
        GALTAZO = 1, 
        GSIN = 2,
    }
}
