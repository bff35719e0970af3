/*
 * Returns a terminal transaction, new and empty by default, and a response message that starts as
 * an empty string.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class InventoryAuditResponse
	{
		public TerminalTransaction TerminalTransaction { get; set; }
		public string ResponseMessage { get; set; }

		public InventoryAuditResponse()
		{
			TerminalTransaction = new TerminalTransaction();
			ResponseMessage = string.Empty;
		}
	}
}
