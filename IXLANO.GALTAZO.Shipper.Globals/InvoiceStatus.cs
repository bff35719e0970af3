/*
 * Invoice states New, Approved and Exported; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoiceStatus
    {
        Unknown = 0,
        New = 1,
        Approved = 2,
        Exported = 3,
    }
}
