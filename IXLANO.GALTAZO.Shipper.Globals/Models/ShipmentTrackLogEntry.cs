namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a shipment TrackingLogEntry object in the GALTAZO Shipper
    /// A TrackLogEntry object represents and Event which took place in the normal logistical flow of the
    /// shipment. This is the Shipment TrackLog Entry.
    /// </summary>
    public class ShipmentTrackLogEntry : TrackLogEntry
    {
        /// <summary>
        /// Gets or sets a unique identifier of the ShippingOrder related to this TrackLogEntry
        /// </summary>
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// Gets or sets a unique identifier of the ShippingOrderShipment related to this TrackLogEntry
        /// </summary>
        public int ShipmentID { get; set; }
        /// <summary>
        /// Gets or sets the ShipmentTag that is related to this TrackLogEntry
        /// </summary>
        public string ShipmentTag { get; set; }
    }
}
