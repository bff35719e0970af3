using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Dangerous Goods Unit Enum default data values
    /// </summary>
    public enum DangerousGoodsUnit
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
        /// Litre
        /// </summary>
        Litre = 2,
        /// <summary>
        /// Kg Net
        /// </summary>
        KgNet = 3,
        /// <summary>
        /// Kg Gross
        /// </summary>
        KgGross = 4,
        /// <summary>
        /// Explosives
        /// </summary>
        Explosives = 5
    }
}
