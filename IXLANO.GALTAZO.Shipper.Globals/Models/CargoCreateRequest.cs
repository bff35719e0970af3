/*
 * New cargo to create, plus a flag asking for its PDF label.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class CargoCreateRequest
	{
		public Cargo NewCargo { get; set; }
		public bool ReturnCargoLabelPDF { get; set; }
	}
}
