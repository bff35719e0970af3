using System;
using System.Linq;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents AddressSource Enum default data values
    /// </summary>
    public enum AddressSource
    {
        /// <summary>
        /// A default value, which was not deteremined for default.
        /// </summary>
        None = 0,
        /// <summary>
        /// Address value came from the address values of the shipment (see Shipment entity)
        /// </summary>
        Shipment = 1,
        /// <summary>
        /// Address value came from the terminal (see Terminal entity, related tables)
        /// </summary>
        Terminal = 2
    }
}
