/*
 * Emission classes: Euro1 to Euro6 use 101 to 106, and None is 1; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehicleEmissionStandard
    {
        Unknown = 0,
        None = 1, 
        Euro1 = 101,
        Euro2 = 102,
        Euro3 = 103,
        Euro4 = 104,
        Euro5 = 105,
        Euro6 = 106,
    }
}
