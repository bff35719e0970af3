/*
 * When invoicing may happen, from Prepayment to ConsolidatedInvoice; None is 1, and default 0 is
 * Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoicingPolicy
    {
        Unknown = 0,
        None = 1,
        Prepayment = 2,
        OnCollection = 3,
        OnDelivery = 4,
        DeliveryDateOrLater = 5,
        ConsolidatedInvoice = 6,
    }
}
