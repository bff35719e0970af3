/*
 * Returns the cargo and its label PDF bytes, which are null by default.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class CargoCreateResponse
	{
		public Cargo Cargo { get; set; }
		public byte[] CargoLabelPDF { get; set; }
		public CargoCreateResponse()
		{
			this.Cargo = new Cargo();
			this.CargoLabelPDF = null;
		}
	}
}
