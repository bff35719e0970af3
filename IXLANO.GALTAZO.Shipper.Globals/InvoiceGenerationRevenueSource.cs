/*
 * Numbered from 0, so the default source is ShipmentInvoiceDraft; there is no Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoiceGenerationRevenueSource
    {
        ShipmentInvoiceDraft = 0,
        InvoiceTemplate = 1,
        Blank = 2,
    }
}
