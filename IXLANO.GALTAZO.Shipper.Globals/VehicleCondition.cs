/*
 * Vehicle condition: NotDetermined, OK or Damaged; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehicleCondition
    {
        Unknown = 0,
        NotDetermined = 1,
        OK = 2,
        Damaged = 3,
    }
}
