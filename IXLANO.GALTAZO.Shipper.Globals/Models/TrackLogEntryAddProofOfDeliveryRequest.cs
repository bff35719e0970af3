using System;
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a request to add Proof of Delivery to a tracklog entry - will create a new 
    /// TrackLogEntry of type "ProofOfDelivered", which inherits the properties of the <see cref="TrackLogEntry.ID"/>
    /// </summary>
    public class TrackLogEntryAddProofOfDeliveryRequest
    {
        /// <summary>
        /// Original TrackLogEntry to which the PoD should be linked to.
        /// </summary>
        public int OriginalTrackLogEntryID { get; set; }
        /// <summary>
        /// Date/Time of receiving the PoD
        /// </summary>
        public DateTime PodReceivedLocalDateTime { get; set; }
        /// <summary>
        /// List of <see cref="DocumentAttachment"/> to be created and attached to the new Tracklog entry
        /// </summary>
        public List<DocumentAttachment> ProofOfDeliveryDocuments { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TrackLogEntryAddProofOfDeliveryRequest()
        {
            // A zero OriginalTrackLogEntryID means no entry is linked yet, and MinValue means the
            // received time is not set.
            OriginalTrackLogEntryID = 0;
            PodReceivedLocalDateTime = DateTime.MinValue;
            // The document list starts empty, so a request with no documents is still well formed.
            ProofOfDeliveryDocuments = new List<DocumentAttachment>();
        }
    }
}
