using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents ECargoCondition Enum default data values
    /// </summary>
    public enum CargoCondition
    {
        /// <summary>
        /// Default Value
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// (Condition) Not Determined
        /// </summary>
        NotDetermined = 1,
        /// <summary>
        /// Cargo condition is OK
        /// </summary>
        OK = 2,
        /// <summary>
        /// Cargo condition is Damaged
        /// </summary>
        Damaged = 3
    }
}
