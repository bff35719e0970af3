using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents details of a <see cref="TrackLogEntry"/> object in the GALTAZO Shipper.
    /// </summary>
    public class TrackLogEntryDetails
    {
        /// <summary>
        /// Gets or sets the TrackLogEntry object
        /// </summary>
        public TrackLogEntry TrackLogEntry { get; set; }
        /// <summary>
        /// Gets or sets a collection of TrackLogEntryShipment objects. This list is a collection of 
        /// shipments and their attributes, which were included in the same tracklog event.
        /// </summary>
        public List<TrackLogEntryShipment> TrackLogEntryShipments { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TrackLogEntryDetails()
        {
            // Both members are created up front, so a details object never starts with a null
            // entry or a null list.
            this.TrackLogEntry = new TrackLogEntry();
            this.TrackLogEntryShipments = new List<TrackLogEntryShipment>();
        }
    }
}
