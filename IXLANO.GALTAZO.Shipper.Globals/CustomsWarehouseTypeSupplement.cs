using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Customs Warehouse Type Supplement Enum default data values
    /// </summary>
    public enum CustomsWarehouseTypeSupplement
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
        /// Vat Warehouse
        /// </summary>
        VatWarehouse = 2,
        /// <summary>
        /// Victualling Warehouse
        /// </summary>
        VictuallingWarehouse = 3,
        /// <summary>
        /// Temporary Storage
        /// </summary>
        TemporaryStorage = 4,
        /// <summary>
        /// Excise Warehouse
        /// </summary>
        ExciseWarehouse = 5,
        /// <summary>
        /// Customer's Warehouse
        /// </summary>
        CustomersWarehouse = 6
    }
}
