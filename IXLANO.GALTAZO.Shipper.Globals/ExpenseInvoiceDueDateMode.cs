/*
 * Chooses the base date for expense invoice due dates; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ExpenseInvoiceDueDateMode
    {
        Unknown = 0,
        CalculateFromInvoiceDate = 1,
        CalculateFromArrivalDate = 2,
    }
}
