/*
 * Shipment direction kinds, such as Import, Export or Domestic; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShipmentCategory
    {
        Unknown = 0,
        NotDetermined = 1,
        Import = 2,
        Export = 3,
        Domestic = 4,
        Other = 5,
    }
}
