/*
 * Names a terminal transaction and a responsible person by ID; both start at 0 until a caller sets
 * them.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class InventoryAuditRequest
    {
        public int TerminalTransactionID { get; set; }

        public int ResponsiblePersonID { get; set; }

        public InventoryAuditRequest()
        {
            TerminalTransactionID = 0;
            ResponsiblePersonID = 0;
        }
    }
}
