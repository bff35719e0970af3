/*
 * Holds a sales order's customer and debtor company IDs, reference, responsible team ID, creator
 * ID, transport type, price-offer flag and instructions. The constructor selects Road transport,
 * leaves the flag false, and does not set CreatedByPersonID, so it stays 0.
 */
using System.Runtime.Serialization;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class SalesOrderNew
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public int CustomerCompanyID { get; set; }
        [DataMember]
        public int DebtorCompanyID { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public int ResponsibleTeamID { get; set; }
        [DataMember]
        public int CreatedByPersonID { get; set; }
        [DataMember]
        public Globals.TransportType TransportType { get; set; }
        [DataMember]
        public bool IsRequestPriceOffer { get; set; }
        [DataMember]
        public string Instructions { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public SalesOrderNew()
        {
            ID = 0;
            // A new order refers to company 1 as both customer and debtor, and to team 1, until a
            // caller sets these IDs.
            CustomerCompanyID = 1;
            DebtorCompanyID = 1;
            Reference = string.Empty;
            Instructions = string.Empty;
            ResponsibleTeamID = 1;
            TransportType = Globals.TransportType.Road;
            IsRequestPriceOffer = false;
        }
    }
}
