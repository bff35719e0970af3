using System.Collections.Generic;
using System.Linq;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents details of a Waypoint and is a collection of Shipments, where the user can scan Shipment Packages.
    /// </summary>
    public class WaypointDetails
    {
        /// <summary>
        /// Gets or sets the Waypoint object
        /// </summary>
        public Waypoint Waypoint { get; set; }
        /// <summary>
        /// Gets or set the collection of ShippingOrderShipmentInfo.
        /// </summary>
        public List<ShippingOrderShipmentInfo> Shipments { get; set; }
        /// <summary>
        /// Gets or set the collection of WaypointScanLogEntry.
        /// </summary>
        public List<WaypointScanLogEntry> WaypointScanLog { get; set; }
        /// <summary>
        /// Gets or sets the number of TotalShipments (Unique Shipments) that are in this waypoint (from ScanLog)
        /// </summary>
        public int TotalShipments { get; set; }
        /// <summary>
        /// Gets or sets the number of TotalPackages (Unique Shipment Packages) that are in this transaction (from ScanLog)
        /// </summary>
        public int TotalPackages { get; set; }

        /// <summary>
        /// Gets or sets the number of MatchedShipments (all scan log entries that be matched to a shipment)
        /// </summary>
        public int MatchedShipments { get; set; }
        /// <summary>
        /// Gets or sets the number of MatchedPackages (all scan log entries that be matched to a package)
        /// </summary>
        public int MatchedPackages { get; set; }
        /// <summary>
        /// Gets or sets the number of NotMatchedBarcodes (all scan log entries not matched to any shipment/package)
        /// </summary>
        public int NotMatchedBarcodes { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public WaypointDetails()
        {
            // The waypoint and both lists are created here. The counters are not set and keep
            // their default value of 0.
            Waypoint = new Waypoint();
            Shipments = new List<ShippingOrderShipmentInfo>();
            // The counters are not calculated from WaypointScanLog in this class. They have to be
            // filled in by whoever builds the details.
            WaypointScanLog = new List<WaypointScanLogEntry>();
        }
    }
}
