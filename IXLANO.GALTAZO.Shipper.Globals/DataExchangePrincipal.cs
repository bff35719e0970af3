using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents the principal type of Data Exchange Principals Enum default data values
    /// </summary>
    public enum DataExchangePrincipal
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Local
        /// </summary>
        Local = 1,
        /// <summary>
        /// Remote
        /// </summary>
        Remote = 2

    }
}
