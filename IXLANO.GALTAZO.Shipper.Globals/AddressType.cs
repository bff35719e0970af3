using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents AddressType Enum default data values
    /// </summary>
    public enum AddressType
    {

        /// <summary>
        /// A default value, which should NEVER be used when working with Addresses/Locations in GALTAZO Shipper.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Represents a Loading Address
        /// </summary>
        LoadingAddress = 1,
        /// <summary>
        /// Represents a Delivery Address
        /// </summary>
        DeliveryAddress = 2,
        /// <summary>
        /// Represents a Consignor's Address
        /// </summary>
        ConsignorAddress = 3,
        /// <summary>
        /// Represents a Consignee's Address
        /// </summary>
        ConsigneeAddress = 4


    }
}
