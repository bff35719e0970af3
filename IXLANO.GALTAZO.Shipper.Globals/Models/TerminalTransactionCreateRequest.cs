using System;
using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a request to create a TerminalTransaction
    /// </summary>
    public class TerminalTransactionCreateRequest
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        [DataMember()]
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Terminal (see Terminal class)
        /// </summary>
        [DataMember()]
        public int TerminalID { get; set; }
        /// <summary>
        /// Gets or sets a category to group transactions by. This can be used by clients to filter by tansaction type.
        /// </summary>
        [DataMember()]
        public TerminalTransactionCategory TerminalTransactionCategory { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Person. This is a responsible person for this transaction. 
        /// Typically this is the person registered into the system via an App. This usually represents a driver,
        /// warehouse man etc.
        /// </summary>
        [DataMember()]
        public int ResponsiblePersonID { get; set; }
        /// <summary>
        /// Gets or sets a description of the TerminalTransaction
        /// </summary>
        [DataMember()]
        public string Description { get; set; }
        /// <summary>
        /// Gets or set a unique identifier of a ShippingOrder (see ShippingOrder). This is the ShippingOrder
        /// to be processed using this TerminalTransaction.
        /// </summary>
        [DataMember()]
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// Gets or set a unique identifier of a ResourceAllocation (see ResourceAllocation). This is the ResourceAllocation
        /// to be processed using this TerminalTransaction.
        /// </summary>
        [DataMember()]
        public int ResourceAllocationID { get; set; }
        /// <summary>
        /// Gets or sets the TerminalTransactionCommitMode for this TerminalTransaction.
        /// </summary>
        [DataMember()]
        public TerminalTransactionCommitMode TerminalTransactionCommitMode { get; set; }
        /// <summary>
        /// If a Booking could not be found, a new unplanned one will be created 
        /// and this value will be used as actual start time.
        /// </summary>
        [DataMember()]
        public DateTime? TerminalBookingActualStarTimeUTC { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TerminalTransactionCreateRequest()
        {
            // The defaults here are not all zero. TerminalID is 1, ResponsiblePersonID is 1 and
            // the commit mode is Regular, so a request sent without these set still names terminal
            // 1 and person 1.
            ID = 0;
            TerminalID = 1;
            TerminalTransactionCategory = TerminalTransactionCategory.Unknown;
            ResponsiblePersonID = 1;
            Description = string.Empty;
            ShippingOrderID = 0;
            ResourceAllocationID = 0;
            // TerminalBookingActualStarTimeUTC is left null. It is used only when an unplanned
            // booking has to be created.
            TerminalTransactionCommitMode = TerminalTransactionCommitMode.Regular;
        }
    }
}
