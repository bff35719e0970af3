namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents DocumentAttachmentCheckOutStatus
    /// </summary>
    public enum DocumentAttachmentCheckOutStatus
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Checked in
        /// </summary>
        CheckedIn = 1,
        /// <summary>
        /// Checked out
        /// </summary>
        CheckedOut = 2
    }
}
