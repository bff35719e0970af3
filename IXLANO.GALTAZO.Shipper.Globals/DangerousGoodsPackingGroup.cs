using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Dangerous Goods Packaging Group Enum default data values
    /// </summary>
    public enum DangerousGoodsPackingGroup
    {
        /// <summary>
        /// Default value
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// None
        /// </summary>
        None = 1,
        /// <summary>
        /// I
        /// </summary>
        One = 2,
        /// <summary>
        /// II
        /// </summary>
        Two = 3,
        /// <summary>
        /// III
        /// </summary>
        Three = 4
    }
}
