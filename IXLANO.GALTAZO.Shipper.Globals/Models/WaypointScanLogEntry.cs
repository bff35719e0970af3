using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a WaypointScanLogEntry object in the GALTAZO Shipper
    /// A WaypointScanLogEntry object represents a barcode that has been detected during
    /// a scan execution. 
    /// </summary>
    public class WaypointScanLogEntry
    {
        /// <summary>
        /// Gets or sets an unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets an unique identifier of a Waypoint (see Waypoint)
        /// </summary>
        public int WaypointID { get; set; }
        /// <summary>
        /// Gets or sets a date/time where the event took place.
        /// </summary>
        public DateTime dttmScan { get; set; }
        /// <summary>
        /// Gets or sets the barcode string itself.
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Shipment if the barcode represented a Shipment
        /// </summary>
        public int ShipmentID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a ShipmentPackage if the barcode represented a ShipmentPackage
        /// </summary>
        public int ShipmentPackageID { get; set; }
        /// <summary>
        /// Gets or sets the result message of the request that was created for the ShipmentPackage as a result of a
        /// scan event.
        /// </summary>
        public string CreateRequestResultMessage { get; set; }
        /// <summary>
        /// Reflects the AttachmentCount of this WaypointScanLogEntry. You cannot add Attachments directly to to the WaypointScanLogEntry, but you need to use the WaypointScanLogEntryAttachment methods.
        /// </summary>
        public int AttachmentCount { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public WaypointScanLogEntry()
        {
            // A zero ShipmentID or ShipmentPackageID means the barcode did not resolve to that
            // entity.
            ID = 0;
            WaypointID = 0;
            // MinValue marks a scan time that has not been set.
            dttmScan = DateTime.MinValue;
            Barcode = string.Empty;
            ShipmentID = 0;
            ShipmentPackageID = 0;
            CreateRequestResultMessage = string.Empty;
            // This count only reflects attachments made through WaypointScanLogEntryAttachment. It
            // is not a list of them.
            AttachmentCount = 0;
        }
    }
}
