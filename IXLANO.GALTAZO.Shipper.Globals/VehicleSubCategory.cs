/*
 * Container subcategories, with 20-foot codes from 100 and 40-foot codes from 120.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehicleSubCategory
    {
        Unknown = 0, 
        None = 1,
        DC20 = 100,
        DCHT20 = 101,
        PW20 = 102,
        DC40 = 120,
        HCPW40 = 121,
    }
}
