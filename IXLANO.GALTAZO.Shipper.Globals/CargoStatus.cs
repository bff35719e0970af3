using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents ECargoStatus Enum default data values
    /// </summary>
    public enum CargoStatus
    {
        /// <summary>
        /// Default Value
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Not Determined
        /// </summary>
        NotDetermined = 1,
        /// <summary>
        /// Checked In
        /// </summary>
        CheckedIn = 2,
        /// <summary>
        /// Checked Out
        /// </summary>
        CheckedOut = 3,
        /// <summary>
        /// Lost
        /// </summary>
        Lost = 4,
        /// <summary>
        /// New, just created at the terminal
        /// </summary>
        New = 5

    }
}
