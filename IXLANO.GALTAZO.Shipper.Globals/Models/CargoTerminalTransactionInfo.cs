/*
 * Summarises one terminal transaction a cargo took part in, naming the terminal, storage zone,
 * category and status along with a description and creation time.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class CargoTerminalTransactionInfo
	{
		public int ID { get; set; }
		public int TerminalID { get; set; }
		public DateTime CreatedDateTime { get; set; }
		public TerminalTransactionCategory TerminalTransactionCategory { get; set; }
		public TerminalTransactionStatus TerminalTransactionStatus { get; set; }
		public string TerminalName { get; set; }
		public string Description { get; set; }
		public string TerminalStorageZoneName { get; set; }

		/// <summary>
		/// Defaults are zero IDs, DateTime.MinValue, the Unknown member of both enums and empty
		/// strings, so no property of a new instance is null.
		/// </summary>
		public CargoTerminalTransactionInfo()
		{
			this.ID = 0;
			this.TerminalID = 0;
			this.CreatedDateTime = DateTime.MinValue;
			this.TerminalTransactionCategory = TerminalTransactionCategory.Unknown;
			this.TerminalTransactionStatus = TerminalTransactionStatus.Unknown;

			this.TerminalName = String.Empty;
			this.Description = String.Empty;
			this.TerminalStorageZoneName = String.Empty;
		}
	}
}
