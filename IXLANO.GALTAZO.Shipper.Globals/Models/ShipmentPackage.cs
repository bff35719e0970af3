/*
 * Describes one package line with a ShipmentID, count, unit, weight, volumes, dimensions, marks
 * and scan status, all set by property initializers. A new instance counts one package of unit 1
 * labelled "pcs", with every measure at 0.
 */
using System.ComponentModel.DataAnnotations;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ShipmentPackage
    {
        #region Data members
        public int ID { get; set; } = 0;
        public int ShipmentID { get; set; } = 0;
        public int NrOfPackages { get; set; } = 1;
        public int PackagingUnitID { get; set; } = 1;
        public string PackagingUnit { get; set; } = "pcs";
        public double GrossWeightKG { get; set; } = 0.0;
        public double VolumeCBM { get; set; } = 0.0;
        public double VolumeLDM { get; set; } = 0.0;
        /// <summary>
        /// The three dimensions are stored as given, and nothing here computes VolumeCBM or
        /// VolumeLDM from them.
        /// </summary>
        public double LengthMeters { get; set; } = 0.0;
        public double WidthMeters { get; set; } = 0.0;
        public double HeigthMeters { get; set; } = 0.0;
        public string GoodsDescription { get; set; } = string.Empty;
        public string Marks { get; set; } = string.Empty;
        public string Tag { get; set; } = string.Empty;
        public string Comments { get; set; } = string.Empty;
        public ScanMatchStatus ScanStatus { get; set; } = ScanMatchStatus.None;
        #endregion Data members
    }
}
