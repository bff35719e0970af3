/*
 * Whether tax groups are validated as transport or other services.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TaxGroupValidationRule
    {
        Unknown = 0,
        TransportServices = 1,
        OtherServices = 2,
    }
}
