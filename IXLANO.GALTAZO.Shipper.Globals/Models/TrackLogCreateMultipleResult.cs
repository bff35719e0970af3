using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a Response to a TrackLogCreateRequest (service: SUBMIT_TRACK_LOG_CREATE_REQUEST)
    /// (this object is used when multiple WaypointShipmentPackageScanComplete events are included in the Request.ScanLog collection)
    /// </summary>
    public class TrackLogCreateMultipleResult
    {
        /// <summary>
        /// Gets or sets the collection of TrackLogEntryCreateResults (one per package scan confirmed event in the Request.ScanLog collection, in the same order they exist in the Request.ScanLog collection
        /// </summary>
        public List<TrackLogCreateResult> TrackLogEntryCreateResults { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public TrackLogCreateMultipleResult()
        {
            // The list starts empty. Once filled, its entries are in the same order as the
            // request's ScanLog, so index N matches scan N.
            TrackLogEntryCreateResults = new List<TrackLogCreateResult>();
        }
    }
}
