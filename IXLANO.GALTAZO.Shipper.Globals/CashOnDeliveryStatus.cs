using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Cash On Delivery Status Enum default data values
    /// </summary>
    public enum CashOnDeliveryStatus
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// None
        /// </summary>
        None = 1,
        /// <summary>
        /// Active
        /// </summary>
        Active = 2,
        /// <summary>
        /// Cleared
        /// </summary>
        Cleared = 3
    }
}
