using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TrackingLogEntry object in the GALTAZO Shipper
    /// A TrackLogEntry object represents and Event which took place in the normal logistical flow of the
    /// shipment.
    /// </summary>
    public class TrackLogEntry
    {
        /// <summary>
        /// Gets or sets an unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets a date / time of local where the event took place.
        /// </summary>
        public DateTime dttmLocal { get; set; }
        /// <summary>
        /// Gets or sets a date / time of UTC when the event took place.
        /// </summary>
        public DateTime dttmUTC { get; set; }
        /// <summary>
        /// Gets or sets the location name where the event took place.
        /// </summary>
        public string LocationName { get; set; }
        /// <summary>
        /// Gets or sets the city of the location where the event took place.
        /// </summary>
        public string LocationCity { get; set; }
        /// <summary>
        /// Gets or sets the country code (ISO 3166-1 Alpha-2) of the city where the event took place. Example values can
        /// be "SE" (Sweden), "FI" (Finland) and "DE" (Germany).
        /// </summary>
        public string LocationCountryCode { get; set; }
        /// <summary>
        /// Gets or sets a category (as int) of this event. Category (ID) maps to a Name into the system. For example
        /// an ID of 100 can be "Loaded".
        /// </summary>
        public int CategoryID { get; set; }
        /// <summary>
        /// Gets or sets the category name of this event.
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// Gets or sets a URL pointing to an external document, if the event was accompained by
        /// an external document (e.g. CMR, PoD etc.)
        /// </summary>
        public string DocumentURL { get; set; }
        /// <summary>
        /// Gets or sets the license plate of the Truck that recorded the event.
        /// </summary>
        public string Truck { get; set; }
        /// <summary>
        /// Gets or sets the license plate of the Trailer that recorded the event.
        /// </summary>
        public string Trailer { get; set; }
       /// <summary>
       /// ctor
       /// </summary>
        public TrackLogEntry()
        {
            // MinValue in dttmLocal and dttmUTC marks an event time that has not been set. Local
            // time and UTC are stored separately and neither is derived from the other here.
            ID = 0;
            dttmLocal = dttmUTC = DateTime.MinValue;
            LocationCity = LocationCountryCode = LocationName = string.Empty;
            // CategoryID 0 means the category is not set. Category holds the matching name; the
            // two are not kept in sync by this class.
            CategoryID = 0;
            Category = string.Empty;
            DocumentURL = string.Empty;
            Trailer = Truck = string.Empty;
        }
    }
}
