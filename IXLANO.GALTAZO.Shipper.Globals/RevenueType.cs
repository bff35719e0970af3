/*
 * Separates sales revenue from non-revenue amounts; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum RevenueType
    {
        Unknown = 0, 
        SalesRevenue = 1, 
        NonRevenue = 2,
    }
}
