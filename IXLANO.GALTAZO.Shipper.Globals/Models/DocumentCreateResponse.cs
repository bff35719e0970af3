/*
 * Reports the created document's ID, name and category ID. A new instance holds zeros and an empty
 * name.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class DocumentCreateResponse
	{
		public int DocumentID { get; set; }
		public string DocumentName { get; set; }
		public int DocumentCategoryID { get; set; }

		public DocumentCreateResponse()
		{
			this.DocumentID = 0;
			this.DocumentName = string.Empty;
			this.DocumentCategoryID = 0;
		}
	}
}
