/*
 * Describes one piece of cargo held at a terminal: its storage zone, the shipment and terminal
 * transaction that created it, status and condition, package count and unit, weight, volumes and
 * dimensions, free-text fields and its terminal transactions. The constructor gives every property
 * a starting value, except TerminalID and the length, width and height, which stay at their zero
 * defaults.
 */
using System;
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	public class Cargo
	{
		public int ID { get; set; }
		public int TerminalID { get; set; }
		public int TerminalStorageZoneID { get; set; }

		public int OriginalShipmentID { get; set; }
		public int CreatedInTerminalTransactionID { get; set; }
		public DateTime CreatedDateTime { get; set; }
		public DateTime CreatedDateTimeUTC { get; set; }

		public string TerminalName { get; set; }
		public string TerminalStorageZoneName { get; set; }
		public CargoStatus CargoStatus { get; set; }
		public CargoCondition? CargoCondition { get; set; }

		public int NrOfPackages { get; set; }
		public int PackagingUnitID { get; set; }
		public string PackagingUnit { get; set; }

		public double GrossWeightKG { get; set; }
		public double VolumeCBM { get; set; }
		public double VolumeLDM { get; set; }
		public double LengthMeters { get; set; }
		public double WidthMeters { get; set; }
		public double HeigthMeters { get; set; }

		public string GoodsDescription { get; set; }

		public string Marks { get; set; }
		public string Tag { get; set; }

		public string Comments { get; set; }

		public List<CargoTerminalTransactionInfo> TerminalTransactions { get; set; }

		public Cargo()
		{
			this.ID = 0;

			this.TerminalStorageZoneID = 0;

			this.OriginalShipmentID = 0;
			this.CreatedInTerminalTransactionID = 0;
			this.CreatedDateTime = DateTime.MinValue;
			this.CreatedDateTimeUTC = DateTime.MinValue;

			this.TerminalName = String.Empty;
			this.TerminalStorageZoneName = String.Empty;

			// A new cargo starts as one package. PackagingUnitID 1 and the name "Pcs" are set
			// together, so keep them in step when changing either.
			this.NrOfPackages = 1;
			this.PackagingUnitID = 1; // Pcs
			this.PackagingUnit = "Pcs";

			this.GrossWeightKG = 0;
			this.VolumeCBM = 0;
			this.VolumeLDM = 0;

			this.CargoStatus = CargoStatus.NotDetermined;
			this.CargoCondition = Globals.CargoCondition.NotDetermined;

			this.GoodsDescription = String.Empty;

			this.Marks = String.Empty;
			this.Tag = String.Empty;

			this.Comments = String.Empty;

			// Starts as an empty list rather than null, so callers can add transactions directly.
			this.TerminalTransactions = new List<CargoTerminalTransactionInfo>();
		}
	}
}
