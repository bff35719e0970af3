using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents AddOnService Enum default data values
    /// </summary>
    public enum AddOnService
    {
        /// <summary>
        /// A default value, which should NEVER be used when data is saved.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Represents that there is no AddOnService to be applied. This is the default value when a Shipment is created into the system.
        /// </summary>
        None = 1,
        /// <summary>
        /// Represents the AddOnService 'Paper Invoice Handling'
        /// </summary>
        PaperInvoiceHandling = 100,
        /// <summary>
        /// Represents the AddOnService 'Fuel Surcharge'
        /// </summary>
        FuelSurcharge = 101,
        /// <summary>
        /// Represents the AddOnService 'Environmental fee'
        /// </summary>
        EnvironmentalFee = 102
    }
}
