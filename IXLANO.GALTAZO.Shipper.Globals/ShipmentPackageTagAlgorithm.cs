/*
 * Package tag algorithm, either GALTAZO or SSCC; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentPackageTagAlgorithm
    {
        Unknown = 0, 
        GALTAZO = 1,
        SSCC = 2,
    }
}
