namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TrackLogEntryShipment object, which is a list of events that belonged to the same tracklogentry event.
    /// </summary>
    public class TrackLogEntryShipment
    {
        /// <summary>
        /// Gets or sets the unique identifier of a Shipment related to this event.
        /// </summary>
        public int ShipmentID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a ShippingOrderShipment related to this event.
        /// </summary>
        public int ShippingOrderShipmentID { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TrackLogEntryShipment()
        {
            // Both IDs share one chained assignment and start at zero, which means not linked.
            this.ShipmentID = this.ShippingOrderShipmentID = 0;
        }
    }
}
