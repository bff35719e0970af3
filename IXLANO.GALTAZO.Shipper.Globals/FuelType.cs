/*
 * Fuel kinds, with Other placed apart at 99; default 0 is Unknown, and NotDetermined is 1.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum FuelType
    {
        Unknown = 0,
        NotDetermined = 1,
        Diesel = 2,
        Gasoline = 3,
        NaturalGas = 4,
        Hydrogen = 5,
        Biodiesel = 6,
        Other = 99,
    }
}
