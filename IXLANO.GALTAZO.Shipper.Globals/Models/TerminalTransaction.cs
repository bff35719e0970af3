using System.Collections.Generic;
using System.Linq;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalTransaction in the GALTAZO Shipper
    /// </summary>
    public class TerminalTransaction
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Terminal (see Terminal class)
        /// </summary>
        public int TerminalID { get; set; }
        /// <summary>
        /// Gets or sets a category to group transactions by. This can be used by clients to filter by tansaction type.
        /// </summary>
        public TerminalTransactionCategory TerminalTransactionCategory { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Person. This is a responsible person for this transaction. 
        /// Typically this is the person registered into the system via an App. This usually represents a driver,
        /// warehouse man etc.
        /// </summary>
        public int ResponsiblePersonID { get; set; }
        /// <summary>
        /// Gets or sets the name of the Responsible person for the TerminalTransaction
        /// </summary>
        public string ResponsiblePersonName { get; set; }
        /// <summary>
        /// Gets or sets a description of the TerminalTransaction
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Gets or set a unique identifier of a ShippingOrder (see ShippingOrder). This is the ShippingOrder
        /// to be processed using this TerminalTransaction.
        /// </summary>
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// Gets or set a unique identifier of a ResourceAllocation (see ResourceAllocation). This is the ResourceAllocation
        /// to be processed using this TerminalTransaction.
        /// </summary>
        public int ResourceAllocationID { get; set; }
        /// <summary>
        /// Gets or sets the Status of the TerminalTransaction. This is typically set to Finalized by the GALTAZO Shipper client
        /// before Commit.
        /// </summary>
        public TerminalTransactionStatus TerminalTransactionStatus { get; set; }
        /// <summary>
        /// Gets or sets the actual ScanLog for this TerminalTransaction. It contains a list of objects of type
        /// TerminalTransactionScanLogEntry.
        /// </summary>
        public List<TerminalTransactionScanLogEntry> ScanLog { get; set; }
        /// <summary>
        /// Gets or sets the TerminalTransactionCommitMode for this TerminalTransaction.
        /// </summary>
        public TerminalTransactionCommitMode TerminalTransactionCommitMode { get; set; }
        /// <summary>
        /// Gets or sets a unique identifier of a Vehicle to be used in this TerminalTransaction when it gets Commited
        /// </summary>
        public int VehicleID { get; set; }
        /// <summary>
        /// Gets or sets the displayed name of the Vehicle identified by VehicleID
        /// </summary>
        public string Vehicle { get; set; }
        /// <summary>
        /// Gets or sets a unique identifier of a Vehicle to be used in this TerminalTransaction when it gets Commited
        /// </summary>
        public int TrailerVehicleID { get; set; }
        /// <summary>
        /// Gets or sets the displayed name of the Trailer Vehicle identified by TrailerVehicleID
        /// </summary>
        public string TrailerVehicle { get; set; }

        /// <summary>
        /// Gets or sets the number of TotalShipments (Unique Shipments) that are in this transaction (from ScanLog)
        /// </summary>
        public int TotalShipments { get; set; }
        /// <summary>
        /// Gets or sets the number of TotalPackages (Unique Shipment Packages) that are in this transaction (from ScanLog)
        /// </summary>
        public int TotalPackages { get; set; }

        /// <summary>
        /// Gets or sets the number of MatchedShipments (all scan log entries that be matched to a shipment)
        /// </summary>
        public int MatchedShipments { get; set; }
        /// <summary>
        /// Gets or sets the number of MatchedPackages (all scan log entries that be matched to a package)
        /// </summary>
        public int MatchedPackages { get; set; }
        /// <summary>
        /// Gets or sets the number of NotMatchedBarcodes (all scan log entries not matched to any shipment/package)
        /// </summary>
        public int NotMatchedBarcodes { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransaction()
        {
            // A zero ID marks a transaction that has not been saved yet.
            ID = 0;
            // TerminalID starts at 1, not 0. A new transaction is therefore tied to terminal 1
            // unless the caller sets another one. TerminalTransactionCreateRequest uses the same
            // default.
            TerminalID = 1;
            TerminalTransactionCategory = TerminalTransactionCategory.Unknown;
            ResponsiblePersonID = 0;
            ResponsiblePersonName = string.Empty;
            Description = string.Empty;
            ShippingOrderID = 0;
            ResourceAllocationID = 0;
            TerminalTransactionStatus = TerminalTransactionStatus.Unknown;
            // The scan log starts empty. TotalShipments, TotalPackages and the matched counts come
            // from it, so on an empty log they all stay at zero.
            ScanLog = new List<TerminalTransactionScanLogEntry>();
            // The commit mode starts as Unknown here. TerminalTransactionCreateRequest defaults to
            // Regular instead, so an object built here and one created from a request differ until
            // the mode is set.
            TerminalTransactionCommitMode = TerminalTransactionCommitMode.Unknown;
            VehicleID = 0;
            Vehicle = string.Empty;
            TrailerVehicleID = 0;
            TrailerVehicle = string.Empty;
            // The counters are not worked out in this class. They stay at zero until whoever
            // processes the scan log fills them in. For example, three scans of the same package
            // would give TotalPackages 1 but MatchedPackages 3.
            TotalShipments = 0;
            TotalPackages = 0;
            MatchedShipments = 0;
            MatchedPackages = 0;
            NotMatchedBarcodes = 0;
        }

    }
}
