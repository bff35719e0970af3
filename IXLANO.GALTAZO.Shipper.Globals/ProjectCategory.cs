/*
 * Project classifications numbered 1 to 9, with NotDetermined placed apart at 999; default 0 is
 * Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectCategory
    {
        Unknown = 0,
        Basket = 1,
        Import = 2,
        Export = 3,
        RoundTrip = 4,
        Domestic = 5,
        Warehouse = 6,
        Other = 7,
        CrossTrade = 8,
        TerminalServices = 9,
        NotDetermined = 999,
    }
}
