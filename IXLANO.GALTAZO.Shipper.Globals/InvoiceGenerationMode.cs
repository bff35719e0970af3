/*
 * Numbered from 0, so the default is CreateNewInvoice; there is no Unknown member.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoiceGenerationMode
    {
        CreateNewInvoice = 0,
        AddToExistingInvoice = 1,
    }
}
