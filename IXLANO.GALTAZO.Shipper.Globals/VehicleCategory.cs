/*
 * Vehicle kinds, such as Truck, Trailer, Ship or Container; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehicleCategory
    {
        Unknown = 0, 
        Other = 1,
        Truck = 2,
        Trailer = 3,
        Ship = 4,
        Container = 5,
    }
}
