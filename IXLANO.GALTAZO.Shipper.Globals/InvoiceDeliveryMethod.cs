/*
 * Invoice delivery by e-mail, regular mail or e-invoice; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoiceDeliveryMethod
    {
        Unknown = 0,
        EMail = 1,
        RegularMail = 2,
        EInvoice = 3,
    }
}
