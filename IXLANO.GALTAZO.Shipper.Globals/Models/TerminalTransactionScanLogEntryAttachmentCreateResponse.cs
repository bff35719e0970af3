namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents the response to create a TerminalTransactionScanLogEntryAttachment object in the GALTAZO Shipper
    /// (via the service SUBMIT_TERMINAL_TRANSACTION_SCAN_LOG_ENTRY_ATTACHMENT_CREATE_REQUEST)
    /// </summary>
    public class TerminalTransactionScanLogEntryAttachmentCreateResponse
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the ID of the TerminalTransactionScanLogEntry
        /// </summary>
        public int TerminalTransactionScanLogEntryID { get; set; }
        /// <summary>
        /// Gets or sets the FileName of the attached file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransactionScanLogEntryAttachmentCreateResponse()
        {
            // The zero IDs and empty FileName describe an attachment that has not been created.
            // The file content is not part of this response.
            ID = 0;
            TerminalTransactionScanLogEntryID = 0;
            FileName = string.Empty;
        }
    }
}
