namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a request to process a barcode when inside a TerminalTransaction 
    /// (using the service SUBMIT_TERMINAL_TRANSACTION_PROCESS_BARCODE)
    /// </summary>
    public class TerminalTransactionProcessBarcodeRequest
    {
        /// <summary>
        /// Gets or sets the unique identifier of a TerminalTransaction (see TerminalTransaction) that should be
        /// committed.
        /// </summary>
        public int TerminalTransactionID { get; set; }
        /// <summary>
        /// Gets or sets the content of the barcode.
        /// </summary>
        public string Barcode { get; set; }
    }
}
