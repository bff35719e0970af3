/*
 * Attaches a named document with its files to the cargo given by CargoID. The constructor starts
 * with ID 0, an empty name and an empty attachment list.
 */
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class CargoDocumentCreateRequest
	{
		public int CargoID { get; set; }
		public string DocumentName { get; set; }

		public List<DocumentAttachment> DocumentAttachments { get; set; }

		public CargoDocumentCreateRequest()
		{
			this.CargoID = 0;
			this.DocumentName = string.Empty;
			this.DocumentAttachments = new List<DocumentAttachment>();
		}
	}
}
