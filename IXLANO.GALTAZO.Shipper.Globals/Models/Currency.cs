namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class Currency
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string Label { get; set; }

		/// <summary>
		/// Unit cost for this currency compared to some predefined (local) currency 
		/// </summary>
		public double UnitCostInLocalCurrency { get; set; }

		/// <summary>
		/// 3 letter ISO code of the currency
		/// http://www.xe.com/iso4217.php
		/// </summary>
		public string ISOCode { get; set; }

		public Currency()
		{
			this.ID = 0;
			this.Label = this.ISOCode = this.Name = string.Empty;
			// The default rate of 1.0 treats the currency as equal to the local one until a real
			// rate is set.
			this.UnitCostInLocalCurrency = 1.0;
		}
	}
}
