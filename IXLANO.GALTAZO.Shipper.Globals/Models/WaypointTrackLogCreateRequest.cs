using System;
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a create waypoint tracklog event request
    /// </summary>
    public class WaypointTrackLogCreateRequest
    {
        /// <summary>
        /// Gets or sets the waypoint id
        /// </summary>
        public int WaypointID { get; set; }
        /// <summary>
        /// Gets or sets the event date/time
        /// </summary>
        public DateTime LocalDateTime { get; set; }
        /// <summary>
        /// Gets or sets the name of the person signing the PoD
        /// </summary>
        public string SignedByPersonName { get; set; }
        /// <summary>
        /// Gets or sets a notes string
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Gets or sets the registration number of the truck handling this request
        /// </summary>
        public string Truck { get; set; }
        /// <summary>
        /// Gets or sets the registration number of the trailer handling this request
        /// </summary>
        public string Trailer { get; set; }
        /// <summary>
        /// Gets or sets the byte[] array of the signature image object
        /// </summary>
        public byte[] SignatureImage { get; set; }
        /// <summary>
        /// Gets or sets a list of shipmentIDs that match this request
        /// </summary>
        public List<int> ShipmentIDs { get; set; }
        /// <summary>
        /// Gets or sets a collection of <see cref="DocumentAttachment"/> documents, who should be linked to the Request.
        /// </summary>
        public List<DocumentAttachment> ProofOfDeliveryDocuments { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public WaypointTrackLogCreateRequest()
        {
            // A zero WaypointID and a LocalDateTime of MinValue mean neither has been set.
            WaypointID = 0;
            LocalDateTime = DateTime.MinValue;
            SignedByPersonName = String.Empty;
            Notes = string.Empty;
            Truck = Trailer = String.Empty;
            // SignatureImage stays null when no signature is given. Both lists start empty rather
            // than null.
            SignatureImage = null;
            ShipmentIDs = new List<int>();
            ProofOfDeliveryDocuments = new List<DocumentAttachment>();
        }
    }
}
