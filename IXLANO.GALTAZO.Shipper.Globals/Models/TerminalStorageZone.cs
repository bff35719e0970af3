using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalStorageZone in the GALTAZO Shipper
    /// </summary>
    public class TerminalStorageZone
    {
        /// <summary>
        /// This is used to create special barcodes for the Terminal.
        /// </summary>
        [IgnoreDataMember()]
        public const string ZoneIdentifierPrefix = "StorageZone:";
        /// <summary>
        /// Gets or sets a unique identifier 
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Terminal (see Terminal class)
        /// </summary>
        public int TerminalID { get; set; }
        /// <summary>
        /// Gets or sets the Name of the TerminalStorageZone.
        /// Cargo's that are scanned into Terminal mode will be placed in this zone.
        /// </summary> 
        public string Name { get; set; }
    }
}
