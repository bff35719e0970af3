/*
 * Whether a vehicle supports temperature control; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehicleTemperatureControlCapability
    {
        Unknown = 0, 
        None = 1, 
        TemperatureControlSupported = 2,
    }
}
