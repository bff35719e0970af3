namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Company Accounitng Code Generation Method default data values
    /// </summary>
    public enum CompanyAccountingCodeGenerationMethod
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Manual Entry
        /// </summary>
        ManualEntry = 1,
        /// <summary>
        /// Use Company ID
        /// </summary>
        UseCompanyID = 2
    }
}
