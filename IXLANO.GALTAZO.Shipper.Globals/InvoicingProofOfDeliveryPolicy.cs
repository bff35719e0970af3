/*
 * Whether proof of delivery is required before invoicing; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoicingProofOfDeliveryPolicy
    {
        Unknown = 0, 
        None = 1,
        PODRequiredForInvoicing = 2,
    }
}
