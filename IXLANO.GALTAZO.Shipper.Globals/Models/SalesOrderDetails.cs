/*
 * Holds a sales order in full: customer and debtor companies, reference, description, status,
 * transport type, responsible team, creator, its shipments, a price-offer flag, and the request,
 * confirmation and comment texts. The constructor gives a new order status New, empty strings,
 * zero IDs, a new Team, an empty shipment list, and default values for the creation time and
 * transport type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class SalesOrderDetails
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public DateTime CreationDateAndTime { get; set; }
        [DataMember]
        public int CustomerCompanyID { get; set; }
        [DataMember]
        public string CustomerCompanyName { get; set; }
        [DataMember]
        public int CustomerCompanyContactPersonID { get; set; }
        [DataMember]
        public int DebtorCompanyID { get; set; }
        [DataMember]
        public string DebtorCompanyName { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public OrderStatus Status { get; set; }
        [DataMember]
        public TransportType TransportType { get; set; }
        [DataMember]
        public Team Team { get; set; } // responsible team
        [DataMember]
        public int CreatedByPersonID { get; set; }
        /// <summary>
        /// Created empty by the constructor, so code can add shipments without a null check.
        /// </summary>
        [DataMember]
        public List<ShipmentDetails> Shipments { get; set; }
        [DataMember]
        public bool IsPriceOfferRequested { get; set; }
        [DataMember]
        public string CustomerRequest { get; set; }
        [DataMember]
        public string OrderConfirmationText { get; set; }
        [DataMember]
        public string Comments { get; set; }

        public SalesOrderDetails()
        {
            ID = 0;
            CustomerCompanyID = CustomerCompanyContactPersonID = DebtorCompanyID = 0;
            CustomerCompanyName = DebtorCompanyName = string.Empty;
            // new DateTime() equals DateTime.MinValue, the unset value the other models here also
            // use.
            CreationDateAndTime = new DateTime();
            Reference = Description = string.Empty;
            Status = OrderStatus.New;
            TransportType = new TransportType();
            Team = new Team();
            IsPriceOfferRequested = false;
            Shipments = new List<ShipmentDetails>();
            CustomerRequest = OrderConfirmationText = Comments = string.Empty;
        }
    }
}
