using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a Waypoint in the GALTAZO Shipper
    /// </summary>
    public class Waypoint
    {
        /// <summary>
        /// Gets or sets a unique identifier 
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a ShippingOrder (see ShippingOrder)
        /// </summary>
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// Gets or sets the WaypointType of the Waypoint. See the WaypointType Enum
        /// </summary>
        public WaypointType WaypointType { get; set; }
        /// <summary>
        /// Gets or sets the address of the Waypoint
        /// </summary>
        public Address Address { get; set; }
        /// <summary>
        /// Gets or sets the geo location's Latitude of the Waypoint
        /// </summary>
        public decimal Latitude { get; set; }
        /// <summary>
        /// Gets or sets the geo location's Longitude of the Waypoint
        /// </summary>
        public decimal Longitude { get; set; }
        /// <summary>
        /// Gets or sets the GeocodingStatus of the Waypoint. See the GeocodingStatus Enum
        /// </summary>
        public GeocodingStatus GeocodingStatus { get; set; }
        /// <summary>
        /// Gets or sets the sorting order of the Waypoint
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the planned date and/or time for this waypoint. As the time is optional, only the date should be considered if this value represents a DateTime.
        /// </summary>
        public DateTime? PlannedDateAndTime { get; set; }

        /// <summary>
        /// Gets or sets the description text of the Waypoint
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the instructions text of the Waypoint
        /// </summary>
        public string Instructions { get; set; }
        /// <summary>
        /// Gets or sets the accumulated distance in Kilometers of the Waypoint. This value
        /// is calculated based on the SortOrder.
        /// </summary>
        public double AccumulatedDistance { get; set; }

        /// <summary>
        /// Gets or sets the status of the Tracklog Events affecting this Waypoint
        /// </summary>
        public WaypointTracklogStatus WaypointTracklogStatus { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public Waypoint()
        {
            // Zero IDs mean the waypoint is not saved yet and not tied to a shipping order.
            ID = 0;
            ShippingOrderID = 0;
            WaypointType = WaypointType.Unknown;
            // Address is created up front, so it is never null after construction.
            Address = new Address();
            Latitude = Longitude = 0;
            GeocodingStatus = GeocodingStatus.Unknown;
            // SortOrder starts at 1000, not 0. AccumulatedDistance is calculated from SortOrder,
            // so a waypoint left at this default sorts by the value 1000.
            SortOrder = 1000;
            // Null means no planned date. When a value is set, only its date part should be relied
            // on.
            PlannedDateAndTime = null;
            Description = Instructions = string.Empty;
            AccumulatedDistance = 0.0d;
            // NoRecords means no tracklog events have been recorded for this waypoint yet.
            WaypointTracklogStatus = WaypointTracklogStatus.NoRecords;
        }

    }
}
