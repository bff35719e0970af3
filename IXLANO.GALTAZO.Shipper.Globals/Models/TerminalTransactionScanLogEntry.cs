using System;
using System.Linq;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a Terminal Transaction Scan Log Entry object. The Shipper GALTAZO (client) would
    /// scan packages into a Terminal Transaction. The scanned barcodes are then turned into
    /// TerminalTransactionScanLogEntry objects and get attached to the Terminal Transaction
    /// </summary>

    public class TerminalTransactionScanLogEntry
    {
        /// <summary>
        /// Gets or sets an unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets a unique identifier of a TerminalTransaction (see TerminalTransaction)
        /// </summary>
        public int TerminalTransactionID { get; set; }
        
        /// <summary>
        /// Gets or sets the dttmScan, which is the time the package was scanned in to the Terminal.
        /// It can differ from CreateDateAndTime, which tells when this event was created in the GALTAZO Shipper.
        /// </summary>
        public DateTime dttmScan { get; set; }
        /// <summary>
        /// Gets or sets the actual text/number scanned, which is typically a barcoded one-dimensional code,
        /// or a QR code content when the package was scanned into the Terminal.
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// Gets or sets the resolved ShipmentID if the barcode is a ShipmentTag or a ShipmentInternalTrackingID. This is
        /// auto completed by the GALTAZO Shipper.
        /// </summary>
        public int ShipmentID { get; set; }
        /// <summary>
        /// Gets or sets the resolved ShipmentPackageID if the barcode is a ShipmentPackageTag or a ShipmentPackageInternalTrackingID. 
        /// This is auto completed by the GALTAZO Shipper.
        /// </summary>
        public int ShipmentPackageID { get; set; }
        /// <summary>
        /// Gets or sets the resolved CargoID (from the ShipmentPackageID above)
        /// </summary>
        public int CargoID { get; set; }
        /// <summary>
        /// Gets or sets the ID of the TerminalStorageZoneID where the scanned Cargo will go to (or was in)
        /// </summary>
        public int TerminalStorageZoneID { get; set; }
        /// <summary>
        /// Gets or sets the TerminalStorageZone where the scanned Cargo will go to (or was in)
        /// </summary>
        public string TerminalStorageZone { get; set; }
        /// <summary>
        /// This field gets populated when the GALTAZO Shipper Service attempts to create or add a tracking event to a package
        /// </summary>
        public string CreateRequestResultMessage { get; set; }
        /// <summary>
        /// Reflects the AttachmentCount of this TerminalTransactionScanLogEntry. You cannot add Attachments directly to the TerminalTransactionScanLogEntry, but you need to use the TerminalTransactionScanLogEntryAttachment methods.
        /// </summary>
        public int AttachmentCount { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransactionScanLogEntry()
        {
            // A zero ShipmentID, ShipmentPackageID or CargoID means the barcode has not been
            // resolved to that entity.
            ID = 0;
            TerminalTransactionID = 0;
            // MinValue marks a scan time that has not been set. It is separate from any creation
            // time.
            dttmScan = DateTime.MinValue;
            Barcode = string.Empty;
            ShipmentID = 0;
            ShipmentPackageID = 0;
            CargoID = 0;
            // TerminalStorageZoneID starts at 1, not 0. An entry that is never assigned a zone
            // therefore points at zone 1, while the TerminalStorageZone name stays empty.
            TerminalStorageZoneID = (int)Globals.TerminalStorageZone.None;
            TerminalStorageZone = string.Empty;
            CreateRequestResultMessage = string.Empty;
            // AttachmentCount only reflects how many attachments exist. It is not a list of them;
            // attachments are added through the separate attachment objects.
            AttachmentCount = 0;
        }
    }
}
