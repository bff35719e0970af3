namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Document Storage Location Codes
    /// </summary>
    public enum DocumentAttachmentStorageLocation
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// File is stored into the SQL Server Table
        /// </summary>
        SQLServerTable = 1,
        /// <summary>
        /// Shipper's Azure Blob Value (GALTAZO Shipper)
        /// </summary>
        AzureBlobStorage = 2

    }
}
