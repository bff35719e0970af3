namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	/// <summary>
	/// Data model for company search
	/// </summary>
	public class CompanySearchResult
	{
		public int ID { get; set; }

		/// <summary>
		/// normal name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// legal name (ie. company name for invoices)
		/// </summary>
		public string LegalName { get; set; }

		public string Category { get; set; }

		public string Description { get; set; }

		public CompanySearchResult()
		{
			this.ID = 0;
			// All text fields start as empty rather than null. The chained assignment gives each
			// property the same empty value.
			this.Category = this.Description = this.LegalName= this.Name = string.Empty;
		}
	}
}
