using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Customs Warehouse Type Enum default data values
    /// </summary>
    public enum CustomsWarehouseType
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
        /// CustomsWarehouseA
        /// </summary>
        CustomsWarehouseA = 2,
        /// <summary>
        /// CustomsWarehouseB
        /// </summary>
        CustomsWarehouseB = 3,
        /// <summary>
        /// CustomsWarehouseC
        /// </summary>
        CustomsWarehouseC = 4,
        /// <summary>
        /// Customs Warehouse D
        /// </summary>
        CustomsWarehouseD = 5,
        /// <summary>
        /// Customs Warehouse E
        /// </summary>
        CustomsWarehouseE = 6,
        /// <summary>
        /// Non Customs Warehouse
        /// </summary>
        NonCustomsWarehouse = 7,
        /// <summary>
        /// Free Zone Warehouse
        /// </summary>
        FreeZoneWarehouse = 8
    }
}
