using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Company Vat Number Requirement Enum default data values
    /// </summary>
    public enum CompanyVatNumberRequirement
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Vat Number Required For Invoicing
        /// </summary>
        VatNumberRequiredForInvoicing = 1,
        /// <summary>
        /// Vat Number Not Required
        /// </summary>
        VatNumberNotRequired = 2
    }
}
