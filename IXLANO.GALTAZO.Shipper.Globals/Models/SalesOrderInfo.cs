/*
 * Summarises a sales order: creator, reference, description, customer company, loading and
 * delivery dates, cities and countries, transport type name, price-offer flag, status as enum and
 * name, responsible person and traffic line. The constructor sets every property except the two
 * nullable dates, which stay null. FTLProjectInfo, by contrast, sets its dates to
 * DateTime.MinValue.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class SalesOrderInfo
    {
        public int ID { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public int CreatedByPersonID { get; set; }
        public string CreatedByPersonFullName { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }
        public string CustomerCompany { get; set; }
        /// <summary>
        /// Null means no loading date; check HasValue before reading Value.
        /// </summary>
        public DateTime? LoadingDate { get; set; }
        public string LoadingCity { get; set; }
        public int LoadingCountryID { get; set; }
        /// <summary>
        /// Same null rule as the loading date.
        /// </summary>
        public DateTime? DeliveryDate { get; set; }
        public string DeliveryCity { get; set; }
        public int DeliveryCountryID { get; set; }
        public string TransportTypeName { get; set; }
        public bool IsPriceOfferRequested { get; set; }
        public SalesOrderStatus SalesOrderStatus { get; set; }
        public string SalesOrderStatusName { get; set; }
        public string ResponsiblePersonName { get; set; }
        public string TrafficLineName { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public SalesOrderInfo()
        {
            ID = 0;
            CreatedDateTime = DateTime.MinValue;
            Reference = string.Empty;
            Description = string.Empty;
            CustomerCompany = string.Empty;
            SalesOrderStatus = SalesOrderStatus.New;
            SalesOrderStatusName = string.Empty;
            CreatedByPersonID = 0;
            CreatedByPersonFullName = string.Empty;
            ResponsiblePersonName = string.Empty;
            IsPriceOfferRequested = false;
            TransportTypeName = string.Empty;
            LoadingCity = DeliveryCity = string.Empty;
            LoadingCountryID = DeliveryCountryID = 0;
            TrafficLineName = string.Empty;
        }
    }
}
