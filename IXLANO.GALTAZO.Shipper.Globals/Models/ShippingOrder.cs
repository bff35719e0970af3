/*
 * Holds a shipping order with its truck, trailer, driver and responsible person, and a list of
 * Waypoint objects. Every property has an initializer, so a new instance has no null string or
 * list, its IDs at 0, its dates at DateTime.MinValue, and both enums at Unknown.
 */
using System;
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{

    public class ShippingOrder
    {
        public int ID { get; set; } = 0;
        public DateTime CreationDateAndTime { get; set; } = DateTime.MinValue;
        public string Reference { get; set; } = string.Empty;
        /// <summary>
        /// The enum and the Status text are set independently, and nothing derives one from the
        /// other. A caller that changes one has to set the other as well if the two are to match;
        /// the same holds for ShippingOrderCategory and Category.
        /// </summary>
        public ShippingOrderStatus ShippingOrderStatus { get; set; } = ShippingOrderStatus.Unknown;
        public string Status { get; set; } = string.Empty;
        public ShippingOrderCategory ShippingOrderCategory { get; set; } = ShippingOrderCategory.Unknown;
        public string Category { get; set; } = string.Empty;
        public DateTime FirstLoadingDate { get; set; } = DateTime.MinValue;
        public DateTime LastDeliveryDate { get; set; } = DateTime.MinValue;
        public int TruckID { get; set; } = 0;
        public string Truck { get; set; } = string.Empty;
        public int TrailerID { get; set; } = 0;
        public string Trailer { get; set; } = string.Empty;
        public int DriverPersonID { get; set; } = 0;
        public string DriverPersonFullName { get; set; } = string.Empty;
        public int ResponsiblePersonID { get; set; } = 0;
        public string ResponsiblePersonFullName { get; set; } = string.Empty;
        public string ResponsiblePersonEMail { get; set; } = string.Empty;
        public string ResponsiblePersonMobile { get; set; } = string.Empty;        
        public string Instructions { get; set; } = string.Empty;
        public int UnreadMessagesCount { get; set; } = 0;

        /// <summary>
        /// Starts as an empty list rather than null, so waypoints can be added at once. The setter
        /// can still replace it with another list or with null.
        /// </summary>
        public List<Waypoint> Waypoints { get; set; } = new System.Collections.Generic.List<Waypoint>();
    }
}
