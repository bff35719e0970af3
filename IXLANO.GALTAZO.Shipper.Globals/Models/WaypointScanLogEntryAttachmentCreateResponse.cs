namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents the response to create a WaypointScanLogEntryAttachment object in the GALTAZO Shipper
    /// (via the service SUBMIT_WAYPOINT_SCAN_LOG_ENTRY_ATTACHMENT_CREATE_REQUEST)
    /// </summary>
    public class WaypointScanLogEntryAttachmentCreateResponse
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the ID of the WaypointScanLogEntry
        /// </summary>
        public int WaypointScanLogEntryID { get; set; }
        /// <summary>
        /// Gets or sets the FileName of the attached file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public WaypointScanLogEntryAttachmentCreateResponse()
        {
            // The zero IDs and empty FileName describe an attachment that has not been created.
            // This response carries no file content.
            ID = 0;
            WaypointScanLogEntryID = 0;
            FileName = string.Empty;
        }
    }
}
