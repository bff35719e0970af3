using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a scanned barcode posted with a TrackLogCreateRequest
    /// </summary>
    public class TrackLogScanLogEntry
    {
        /// <summary>
        /// Gets or sets the barcode string itself.
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// Gets or sets the (optional) UTC date/time when the barcode was scanned.
        /// </summary>
        public DateTime? dttmScanUTC { get; set; }
    }
}
