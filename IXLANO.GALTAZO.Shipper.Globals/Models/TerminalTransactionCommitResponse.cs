namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalTransactionCommitResponse in the GALTAZO Shipper
    /// </summary>
    public class TerminalTransactionCommitResponse
    {
        /// <summary>
        /// Gets or sets the unique identifier of the TerminalTransaction (see TerminalTransaction) that 
        /// was attempted to be committed. Informative.
        /// </summary>
        public int TerminalTransactionID { get; set; }
        /// <summary>
        /// Gets or sets ithe result of the trasaction. If True, the process was successful. If False, the process was unsuccessful.
        /// </summary>
        public bool IsCommitted { get; set; }
        /// <summary>
        /// If the process was not successful, a will contain a message. Otherwise it will contain an empty string.
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of the ShippingOrder (see ShippingOrder) that was processed
        /// succefully as a result of this operation (if applicable)
        /// </summary>
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransactionCommitResponse()
        {
            // These defaults describe a commit that has not happened. IsCommitted is false and
            // ErrorMessage is empty until a result is written.
            TerminalTransactionID = 0;
            IsCommitted = false;
            ErrorMessage = string.Empty;
            // A zero ShippingOrderID means no shipping order was processed, or none applies.
            ShippingOrderID = 0;
        }
    }
}
