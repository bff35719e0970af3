/*
 * Whether committing a transaction also generates a departure shipping order.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalTransactionCommitMode
    {
        Unknown = 0, 
        Regular = 1,
        GenerateTerminalDepartureShippingOrder = 2,
    }
}
