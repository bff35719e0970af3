/*
 * Links one terminal transaction to a storage zone and gives the transaction's status both as text
 * and as an enum. The constructor uses 0 for both IDs, an empty zone name, "(unknown)" as text and
 * the Unknown status.
 */
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class InventoryAuditZoneInfo
    {
        public int TerminalTransactionID { get; set; }

        public string Status { get; set; }

        public TerminalTransactionStatus TerminalTransactionStatus { get; set; }

        public int TerminalStorageZoneID { get; set; }

        public string TerminalStorageZoneName { get; set; }

        public InventoryAuditZoneInfo()
        {
            TerminalTransactionID = 0;
            Status = "(unknown)";
            TerminalTransactionStatus = TerminalTransactionStatus.Unknown;
            TerminalStorageZoneID = 0;
            TerminalStorageZoneName = string.Empty;
        }
    }
}
