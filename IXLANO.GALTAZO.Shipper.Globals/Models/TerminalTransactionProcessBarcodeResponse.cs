namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalTransactionProcessBarcodeResponse in the GALTAZO Shipper
    /// </summary>
    public class TerminalTransactionProcessBarcodeResponse
    {
        /// <summary>
        /// Gets or sets the new TerminalTransactionScanLogEntry. The source scanned barcode, has been processed
        /// so now a new TerminalTransactionScanLogEntry has been created and returned here.
        /// </summary>
        public TerminalTransactionScanLogEntry TerminalTransactionScanLogEntry { get; set; }
        /// <summary>
        /// Gets or sets the new TerminalTransaction. The TerminalTransaction (that was given as input parameter)
        /// was considered. This object gets the new updated object.
        /// </summary>
        public TerminalTransaction TerminalTransaction { get; set; }
        /// <summary>
        /// Gets or sets an optional response message
        /// </summary>
        public string ResponseMessage { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransactionProcessBarcodeResponse()
        {
            // Both nested objects are created up front, so the response never holds null
            // references unless a caller or deserializer puts them there. Their own constructors
            // supply the defaults.
            TerminalTransactionScanLogEntry = new TerminalTransactionScanLogEntry();
            TerminalTransaction = new TerminalTransaction();
            ResponseMessage = string.Empty;
        }
    }
}
