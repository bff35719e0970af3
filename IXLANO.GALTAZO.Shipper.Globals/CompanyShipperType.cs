using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Shipper Type Enum default data values
    /// </summary>
    public enum CompanyShipperType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Regular
        /// </summary>
        Regular = 1,
        /// <summary>
        /// EU Transport Company
        /// </summary>
        EUTransportCompany = 2
    }
}
