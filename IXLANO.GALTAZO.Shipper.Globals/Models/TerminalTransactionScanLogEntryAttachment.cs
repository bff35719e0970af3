namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalTransactionScanLogEntryAttachment object in the GALTAZO Shipper
    /// A TerminalTransactionScanLogEntryAttachment is a file attached to a TerminalTransactionScanLogEntry
    /// </summary>
    public class TerminalTransactionScanLogEntryAttachment
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the ID of the related TerminalTransactionScanLogEntry
        /// </summary>
        public int TerminalTransactionScanLogEntryID { get; set; }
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
        public TerminalTransactionScanLogEntryAttachment()
        {
            // The zero IDs mean the attachment is not saved and not linked to a scan log entry
            // yet.
            ID = 0;
            TerminalTransactionScanLogEntryID = 0;
            FileName = string.Empty;
            // Content starts null, not as an empty array. Readers must check for null before
            // reading its length.
            Content = null;
        }
    }
}
