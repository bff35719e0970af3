/*
 * Cargo kinds for vessel bookings, such as General or Hazardous; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VesselBookingCargoType
    {
        Unknown = 0,
        General = 1,
        Vehicles = 2,
        Hazardous = 3,
        Empty = 4,
    }
}
