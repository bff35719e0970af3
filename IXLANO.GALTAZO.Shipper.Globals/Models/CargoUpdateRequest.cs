/*
 * Carries a cargo to update together with a terminal transaction ID, which starts at 0.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class CargoUpdateRequest
	{
		public Cargo Cargo { get; set; }
		public int TerminalTransactionID { get; set; }

		public CargoUpdateRequest()
		{
			this.Cargo = new Cargo();
			this.TerminalTransactionID = 0;
		}
	}
}
