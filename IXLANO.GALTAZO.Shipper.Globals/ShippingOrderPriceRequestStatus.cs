/*
 * Price request states from New and Sent through Canceled or Accepted; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ShippingOrderPriceRequestStatus
    {
        Unknown = 0,
        New = 1,
        Sent = 2,
        QuotationReceived = 3,
        Canceled = 4,
        Accepted = 5,
    }
}
