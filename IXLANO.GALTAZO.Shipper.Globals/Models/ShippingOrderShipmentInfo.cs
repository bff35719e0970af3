/*
 * Summarizes one shipment on a shipping order: consignor and consignee names, loading and
 * destination times with their time categories and window ends, and package totals. The
 * constructor assigns every member, so no string is null on a new instance.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ShippingOrderShipmentInfo
    {
        public int ID { get; set; }
        public int ShippingOrderID { get; set; }
        public int ShipmentID { get; set; }
        public string ConsignorCompanyName { get; set; }
        public string ConsigneeCompanyName { get; set; }
        /// <summary>
        /// The four times are nullable, but the constructor sets them to DateTime.MinValue rather
        /// than null, so HasValue is true on a default instance. A reader therefore has to allow
        /// for both null, from a later set, and MinValue.
        /// </summary>
        public DateTime? LoadingDateTime { get; set; }
        public TimeCategory LoadingTimeCategory { get; set; }
        public DateTime? LoadingDateTimeWindowEnd { get; set; }
        public DateTime? DestinationDateTime { get; set; }
        public TimeCategory DestinationTimeCategory { get; set; }
        public DateTime? DestinationDateTimeWindowEnd { get; set; }
        public int NrOfPackages { get; set; }
        public int PackagingUnitID { get; set; }
        public string PackagingUnit { get; set; }
        public double GrossWeightKG { get; set; }
        public double VolumeCBM { get; set; }
        public double VolumeLDM { get; set; }
        public string GoodsDescription { get; set; }

        public ShippingOrderShipmentInfo()
        {
            ID = ShipmentID = ShippingOrderID = 0;  
            ConsignorCompanyName = ConsigneeCompanyName = string.Empty;
            LoadingDateTimeWindowEnd = LoadingDateTime = DateTime.MinValue;
            DestinationDateTimeWindowEnd = DestinationDateTime = DateTime.MinValue;
            LoadingTimeCategory = DestinationTimeCategory = TimeCategory.FixedTime;
            // NrOfPackages starts at 0 here, while a new ShipmentPackage counts one package.
            NrOfPackages = 0;           
            PackagingUnitID = 1;
            // The unit text here is "Pcs" with a capital P. An ordinal, case-sensitive comparison
            // with ShipmentPackage's default "pcs" therefore reports them as different.
            PackagingUnit = "Pcs";
            VolumeCBM = VolumeLDM = GrossWeightKG = 0.0;
            GoodsDescription = string.Empty;
        }
    }
}
