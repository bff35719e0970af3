/*
 * Summarizes a shipping order with its company, vehicle, trailer, status, active shipment count,
 * reference and open terminal transaction ID.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TerminalEntryShippingOrderInfo
    {
        public int Id { get; set; }
        public string Company { get; set; }
        public string Vehicle { get; set; }
        public string Trailer { get; set; }
        public string Status { get; set; }
        public ShippingOrderStatus ShippingOrderStatus { get; set; }
        public int ActiveShipmentsCount { get; set; }
        public string Reference { get; set; }
        public int OpenTerminalTransactionID { get; set; }

        public TerminalEntryShippingOrderInfo()
        {
            Id = 0;
            Company = string.Empty;
            Vehicle = string.Empty;
            Trailer = string.Empty;
            // The Status text starts as "(unknown)", while the ShippingOrderStatus enum is not
            // assigned here and keeps its default value 0; nothing links the two.
            Status = "(unknown)";
            ActiveShipmentsCount = 0;
            Reference = string.Empty;
            OpenTerminalTransactionID = 0;
        }
    }
}
