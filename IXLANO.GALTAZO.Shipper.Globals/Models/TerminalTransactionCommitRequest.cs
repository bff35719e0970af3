using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents the TerminalTransactionCommitRequest in the GALTAZO Shipper
    /// </summary>
    public class TerminalTransactionCommitRequest
    {
        /// <summary>
        /// Gets or sets the unique identifier of a TerminalTransaction (see TerminalTransaction) that should be
        /// committed.
        /// </summary>
        public int TerminalTransactionID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of the Terminal Storage Zone where the Cargo needs to be placed inside 
        /// the Terminal. This must be an existing Terminal Storage Zone (see Terminal class and TerminalStorageZone entity)
        /// </summary>
        public int CargoTransferDestinationTerminalStorageZoneID { get; set; }
        /// <summary>
        /// Gets or sets the actual End Time of the Terminal Booking. If not set, will default to Current Time.
        /// </summary>
        public DateTime? TerminalBookingActualEndTimeUTC { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransactionCommitRequest()
        {
            // A zero ID and a zero zone ID mean nothing has been chosen yet.
            // TerminalBookingActualEndTimeUTC is left null on purpose; according to its
            // documentation, null means the current time is used.
            TerminalTransactionID = 0;
            CargoTransferDestinationTerminalStorageZoneID = 0;
        }
    }
}
