using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents Dangerous Goods Regulation Enum default data values
    /// </summary>
    public enum DangerousGoodsRegulation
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
        /// ADR_Regulation
        /// </summary>
        ADR = 2,
        /// <summary>
        /// ICA_Regulation
        /// </summary>
        ICA = 3,
        /// <summary>
        /// IMD_Regulation
        /// </summary>
        IMD = 4,
        /// <summary>
        /// RID_Regulation
        /// </summary>
        RID = 5
    }
}
