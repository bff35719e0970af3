namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a Request to process a barcode scanned inside a Waypoint. 
    /// See service SUBMIT_WAYPOINT_PROCESS_BARCODE_REQUEST
    /// </summary>
    public class WaypointProcessBarcodeRequest
    {
        /// <summary>
        /// Gets or sets the WaypointID where the Barcode is scanned.
        /// </summary>
        public int WaypointID { get; set; }
        /// <summary>
        /// Gets or sets the content of the barcode as a string.
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public WaypointProcessBarcodeRequest()
        {
            // A zero WaypointID means no waypoint was given. Barcode starts empty, not null.
            WaypointID = 0;
            Barcode = string.Empty;
        }
    }
}
