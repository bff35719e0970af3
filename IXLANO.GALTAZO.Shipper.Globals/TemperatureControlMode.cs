/*
 * Temperature control mode: None, OnOff or Continuous; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TemperatureControlMode
    {
        Unknown = 0, 
        None = 1, 
        OnOff = 2, 
        Continuous = 3,
    }
}
