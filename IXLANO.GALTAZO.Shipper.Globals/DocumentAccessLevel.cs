using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// This Enum Controls the access to Documents on a Job Level
    /// </summary>
    public enum DocumentAccessLevel
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Internal
        /// </summary>
        Internal = 1,
        /// <summary>
        /// Public
        /// </summary>
        Public = 2
    }
}
