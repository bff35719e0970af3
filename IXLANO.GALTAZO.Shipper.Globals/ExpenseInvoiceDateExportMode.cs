namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents the default export modes for expense invoice date 
    /// </summary>
    public enum ExpenseInvoiceDateExportMode
    {
        /// <summary>
        /// Unknown value
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Default value
        /// </summary>
        Default = 1,
        /// <summary>
        /// Export Arrival Date As Invoice Date
        /// </summary>
        ExportArrivalDateAsInvoiceDate = 2
    }
}
