using System;
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a request to create TrackLog Entries (service: SUBMIT_TRACK_LOG_CREATE_REQUEST)
    /// </summary>
    public class TrackLogCreateRequest
    {
        /// <summary>
        /// Gets or sets the Action to be performed when this request is processed
        /// </summary>
        public TrackLogCreateRequestAction Action { get; set; }

        /// <summary>
        /// Gets or sets the date/time local for the TrackLogEntries that will be created based on this request
        /// </summary>
        public DateTime dttmLocal { get; set; }
        /// <summary>
        /// Gets or sets the Name of the Location for the TrackLogEntries that will be created based on this request
        /// </summary>
        public string LocationName { get; set; }
        /// <summary>
        /// Gets or sets the City of the Location for the TrackLogEntries that will be created based on this request
        /// </summary>
        public string LocationCity { get; set; }
        /// <summary>
        /// Gets or sets the Country ISO 3166-1 Alpha-2 of the Location for the TrackLogEntries that will be created based on this request
        /// </summary>
        public string LocationCountryCode { get; set; }
        /// <summary>
        /// Gets or sets the identifier of the Terminal (see Terminal) for the Location for the TrackLogEntries that will be created based on this request
        /// </summary>
        public string TerminalIdentifier { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of the ShippingOrder (see ShippingOrder) that will be affected by this request
        /// </summary>
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of the Waypoint (see Waypoint) that will be affected by this request
        /// This is an optional parameter and if supplied, the ShippingOrderID must be set too.
        /// </summary>
        public int WaypointID { get; set; }
        /// <summary>
        /// Gets or sets the (optional) unique identifiers of the ShippingOrderShipment (see ShippingOrderShipment) that will be affected by this request
        /// </summary>
        public List<int> ShipmentIDs { get; set; }
        /// <summary>
        /// Gets or set (optional) signed by person name
        /// </summary>
        public string SignedByPersonName { get; set; }
        /// <summary>
        /// Gets or sets (optional) notes
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Gets or sets (optional) truck registration number or similar identifier
        /// </summary>
        public string Truck { get; set; }
        /// <summary>
        /// Gets or sets (optional) trailer registration number or similar identifier
        /// </summary>
        public string Trailer { get; set; }
        /// <summary>
        /// Gets or sets (optional) signature of person that has PoD
        /// </summary>
        public byte[] SignatureImage { get; set; }
        /// <summary>
        /// Gets or sets (optional) scan log with barcodes to be posted for tracklog event
        /// </summary>
        public List<TrackLogScanLogEntry> ScanLog { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public TrackLogCreateRequest()
        {
            // Action starts as None and dttmLocal as MinValue. A request has to set both before it
            // means anything.
            this.Action = TrackLogCreateRequestAction.None;
            this.dttmLocal = DateTime.MinValue;
            // The three location fields share one chained assignment, so all of them start as
            // empty strings.
            this.LocationName = this.LocationCity = this.LocationCountryCode = string.Empty;
            this.TerminalIdentifier = string.Empty;
            // Zero means "not given" for both IDs. If a nonzero WaypointID is given,
            // ShippingOrderID must be set as well.
            this.ShippingOrderID = this.WaypointID = 0;
            // Both lists start empty rather than null. An empty ShipmentIDs list means no
            // shipments were picked out.
            this.ShipmentIDs = new List<int>();
            this.ScanLog = new List<TrackLogScanLogEntry>();
            // The optional text fields all start empty, not null, in one chained assignment.
            this.Notes = this.SignedByPersonName = this.Trailer = this.Truck = string.Empty;
            // SignatureImage stays null when no signature is supplied.
            this.SignatureImage = null;
        }
    }
}
