namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a response to a SUBMIT_WAYPOINT_PROCESS_BARCODE_REQUEST (see WaypointProcessBarcodeRequest)
    /// </summary>
    public class WaypointProcessBarcodeResponse
    {
        /// <summary>
        /// Gets or sets the WaypointScanLogEntry that was attempted to be processed.
        /// </summary>
        public WaypointScanLogEntry WaypointScanLogEntry { get; set; }
        /// <summary>
        /// Gets or sets the WaypointDetails, which includes an updated WaypointScanLogEntry list
        /// </summary>
        public WaypointDetails WaypointDetails { get; set; }
        /// <summary>
        /// Gets or sets the response message related to the request / process.
        /// </summary>
        public string ResponseMessage { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public WaypointProcessBarcodeResponse()
        {
            // Both nested objects are created up front, so readers do not need null checks unless
            // a deserializer puts null there.
            WaypointScanLogEntry = new WaypointScanLogEntry();
            WaypointDetails = new WaypointDetails();
            ResponseMessage = string.Empty;
        }
    }
}
