using System;
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalShippingOrder used in Terminal mode
    /// </summary>
    public class TerminalShippingOrder
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the date/time of the creation of the Shipping Order
        /// </summary>
        public DateTime CreationDateAndTime { get; set; }
        /// <summary>
        /// Gets or sets the main Reference for this Shipping Order. This is a free format text set by the user.
        /// </summary>
        public string Reference { get; set; }
        /// <summary>
        /// Gets or sets the ShippingOrderStatus of the Shipping Order. See the ShippingOrderStatus Enum.
        /// </summary>
        public ShippingOrderStatus ShippingOrderStatus { get; set; }
        /// <summary>
        /// Gets or sets a text value of the ShippingOrderStatus
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Gets or sets a category of the Shipping Order. See ShippingOrderCategory Enum.
        /// </summary>
        public ShippingOrderCategory ShippingOrderCategory { get; set; }
        /// <summary>
        /// Gets or sets a text value of the ShippingOrderCategory
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// Gets or sets the first loading date of the ShippingOrder
        /// </summary>
        public DateTime FirstLoadingDate { get; set; }
        /// <summary>
        ///  Gets or sets the last delivery date of the ShippingOrder
        /// </summary>
        public DateTime LastDeliveryDate { get; set; }
        /// <summary>
        ///  Gets or sets the ID of the Truck of the ShippingOrder
        /// </summary>
        public int TruckID { get; set; }
        /// <summary>
        ///  Gets or sets the Truck of the ShippingOrder
        /// </summary>
        public string Truck { get; set; }
        /// <summary>
        ///  Gets or sets the ID of the Trailer of the ShippingOrder
        /// </summary>
        public int TrailerID { get; set; }
        /// <summary>
        ///  Gets or sets the Trailer of the ShippingOrder
        /// </summary>
        public string Trailer { get; set; }
        /// <summary>
        ///  Gets or sets the ID of the Driver Person of the ShippingOrder
        /// </summary>
        public int DriverPersonID { get; set; }
        /// <summary>
        ///  Gets or sets the Driver Person of the ShippingOrder
        /// </summary>
        public string DriverPersonFullName { get; set; }
        /// <summary>
        ///  Gets or sets the ID of the Responsible person ot the ShippigOrder
        /// </summary>
        public int ResponsiblePersonID { get; set; }
        /// <summary>
        ///  Gets or sets the responsible person of the ShippigOrder
        /// </summary>
        public string ResponsiblePersonFullName { get; set; }
        /// <summary>
        ///  Gets or sets the email of the Responsible person of the ShippigOrder
        /// </summary>
        public string ResponsiblePersonEMail { get; set; }
        /// <summary>
        /// Gets or sets the mobile of the Responsible person of the ShippigOrder
        /// </summary>
        public string ResponsiblePersonMobile { get; set; }

        /// <summary>
        /// Gets or sets the instructions to the driver regarding this ShippingOrder
        /// </summary>
        public string Instructions { get; set; }

        /// <summary>
        /// Gets or sets the ShippingOrderShipments belonging to the ShippingOrder
        /// </summary>
        public List<ShippingOrderShipment> ShippingOrderShipments { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TerminalShippingOrder()
        {
            // A zero ID marks an order that has not been saved yet.
            ID = 0;
            // DateTime.MinValue stands for "not set" on both dates. Callers must test for MinValue
            // rather than null, because these are plain DateTime values that cannot be null.
            CreationDateAndTime = DateTime.MinValue;
            Reference = string.Empty;
            ShippingOrderStatus = ShippingOrderStatus.Unknown;
            Status = string.Empty;
            ShippingOrderCategory = ShippingOrderCategory.Unknown;
            Category = string.Empty;
            // The loading date and the delivery date both start at MinValue, so a new order has no
            // date range until both are assigned.
            FirstLoadingDate = LastDeliveryDate = DateTime.MinValue;
            TruckID = 0;
            Truck = string.Empty;
            TrailerID = 0;
            Trailer = string.Empty;
            // Zero person IDs mean no driver and no responsible person are assigned yet. The
            // matching name fields below stay empty to agree with them.
            ResponsiblePersonID = DriverPersonID = 0;
            // Text fields start as empty strings, not null. Code that reads them can then
            // concatenate or compare without null checks.
            ResponsiblePersonFullName = DriverPersonFullName = string.Empty;
            ResponsiblePersonEMail = string.Empty;
            ResponsiblePersonMobile = string.Empty;
            Instructions = string.Empty;
            // The shipment list is created empty here, so callers can Add to it straight away. A
            // serializer may still put null in it when it fills the object.
            ShippingOrderShipments = new List<ShippingOrderShipment>();
        }
    }
}
