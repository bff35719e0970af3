/*
 * Terminal kinds numbered 1 to 6, including ports, airports and warehouses; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalType
    {
        Unknown = 0, 
        Regular = 1, 
        Airport = 2, 
        SeaPort = 3, 
        CustomerWarehouse = 4,
        RailwayStation = 5,
        CustomsWarehouse = 6,
    }
}
