namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a WaypointScanLogEntryAttachment object in the GALTAZO Shipper
    /// A WaypointScanLogEntryAttachment is a file attached to a WaypointScanLogEntry
    /// </summary>
    public class WaypointScanLogEntryAttachment
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the ID of the related WaypointScanLogEntry
        /// </summary>
        public int WaypointScanLogEntryID { get; set; }
        /// <summary>
        /// Gets or sets the FileName of the attached file.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Gets or sets the actual content of the file.
        /// </summary>
        public byte[] Content { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public WaypointScanLogEntryAttachment()
        {
            // The zero IDs mean the attachment is not saved and not linked yet.
            ID = 0;
            WaypointScanLogEntryID = 0;
            FileName = string.Empty;
            // Content starts null, not as an empty array, so readers must check for null.
            Content = null;
        }
    }
}
