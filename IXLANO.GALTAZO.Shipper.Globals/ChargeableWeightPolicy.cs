using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Chageable Weight policy Enum default data values
    /// </summary>
    public enum ChargeableWeightPolicy
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Default
        /// </summary>
        Default = 1
    }
}
