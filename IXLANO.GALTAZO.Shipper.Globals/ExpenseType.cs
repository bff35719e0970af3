/*
 * Kinds of expense, either Regular or TransferCost; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ExpenseType
    {
        Unknown = 0,
        Regular = 1,
        TransferCost = 2,
    }
}
