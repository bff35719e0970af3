/*
 * Numbered from 0, so the default filter is AllOrders, not ActiveOrders.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum OrdersFilter
    {
        AllOrders = 0,
        ActiveOrders = 1,
    }
}
