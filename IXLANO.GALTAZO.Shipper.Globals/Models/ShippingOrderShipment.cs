/*
 * Links a shipping order ID to a shipment ID and carries that shipment's ShipmentDetails, its list
 * of ShipmentPackage objects and instruction text.
 */
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ShippingOrderShipment
    {
        public int ID { get; set; }
        public int ShippingOrderID { get; set; }
        public int ShipmentID { get; set; }
        public ShipmentDetails ShipmentDetails { get; set; }
        public List<ShipmentPackage> ShipmentPackages { get; set; }
        public string Instructions { get; set; }        
        public string InstructionsOneLine { get; set; }
        /// <summary>
        /// The three IDs start at 0, and the details and package list are created fresh.
        /// Instructions and InstructionsOneLine are not assigned and stay null.
        /// </summary>
        public ShippingOrderShipment()
        {
            ID = ShippingOrderID = ShipmentID = 0;
            ShipmentDetails = new ShipmentDetails();
            ShipmentPackages = new List<ShipmentPackage>();
        }
    }
}
