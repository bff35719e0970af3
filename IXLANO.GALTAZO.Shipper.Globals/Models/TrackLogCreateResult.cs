namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a Response to a SUBMIT_TRACK_LOG_CREATE_REQUEST service message
    /// Only one <see cref="TrackLogCreateResult"/> will be returned. For multiple parcels (valid barcodes) passed to the 
    /// service, use the <see cref="TrackLogCreateMultipleResult"/> object.
    /// </summary>
    public class TrackLogCreateResult
    {
        /// <summary>
        /// Gets or sets an unique identifier of a <see cref="TrackLogEntry"/> object if a TrackLogEntry has been created as a result of the Request.
        /// This is populated automatically upon processing of a request. 
        /// </summary>
        public int TrackLogEntryID { get; set; }
        /// <summary>
        /// Gets or sets an unique identifier of a proof of delivery <see cref="TrackLogEntry"/> object if one has been created as a result of the Request.
        /// This is populated automatically upon processing of a request. 
        /// </summary>
        public int ProofOfDeliveryTrackLogEntryID { get; set; }
        /// <summary>
        /// Gets or sets the ErrorMessage, only populated if an error occurred while processing the Request.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
