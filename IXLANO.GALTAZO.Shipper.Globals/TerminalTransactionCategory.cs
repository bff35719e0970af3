/*
 * Terminal transaction kinds: entry, departure, zone transfer, inventory audit and cargo revision;
 * default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalTransactionCategory
    {
        Unknown = 0, 
        TerminalEntry = 1, 
        TerminalDeparture = 2, 
        TerminalZoneTransfer = 3,
        InventoryAudit = 4, 
        CargoRevision = 5,
    }
}
