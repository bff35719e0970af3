/*
 * Describes a stored file by name, URL and Azure storage URL.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class DocumentAttachmentInfo
	{
		public string FileName { get; set; }
		public string Url { get; set; }
		public string AzureStorageUrl { get; set; }
	}
}
