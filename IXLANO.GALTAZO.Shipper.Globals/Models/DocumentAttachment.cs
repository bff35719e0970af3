/*
 * One file to upload: its name and raw byte content.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class DocumentAttachment
	{
		public string FileName { get; set; }
		public byte[] FileContent { get; set; }
	}
}
