/*
 * Expense invoice states from New to Exported; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ExpenseInvoiceStatus
    {
        Unknown = 0,
        New = 1,
        Rejected = 2,
        Provisioned = 3,
        Approved = 4,
        Exported = 5,
    }
}
