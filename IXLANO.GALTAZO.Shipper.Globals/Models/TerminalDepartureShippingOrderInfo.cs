/*
 * Holds two types used at terminal departure. One is a request carrying a shipping order ID and
 * company, truck, trailer and driver IDs. The other is a summary row of a shipping order together
 * with its driver's contact details.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TerminalDepartureGenerateShippingOrderRequest
    {
        public int TerminalDepartureShippingOrderID { get; set; }
        public int CompanyID { get; set; }
        public int TruckVehicleID { get; set; }
        public int TrailerVehicleID { get; set; }
        public int DriverPersonID { get; set; }

        public TerminalDepartureGenerateShippingOrderRequest()
        {
            TerminalDepartureShippingOrderID = 0;
            CompanyID = DriverPersonID = 0;
            // Truck and trailer IDs default to 1 while company and driver default to 0, so a
            // default request is not all zeros.
            TruckVehicleID = TrailerVehicleID = 1;
        }
    }
    /// <summary>
    /// Has the same members as TerminalEntryShippingOrderInfo plus the driver's ID, full name,
    /// e-mail and mobile.
    /// </summary>
    public class TerminalDepartureShippingOrderInfo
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
        public int DriverPersonId { get; set; }
        public string DriverPersonFullName { get; set; }
        public string DriverPersonEMail { get; set; }
        public string DriverPersonMobile { get; set; }

        public TerminalDepartureShippingOrderInfo()
        {
            Id = 0;
            Company = string.Empty;
            Vehicle = string.Empty;
            Trailer = string.Empty;
            // The Status text starts as "(unknown)", but the ShippingOrderStatus enum is not
            // assigned and keeps its default underlying value 0, so the two start unlinked.
            Status = "(unknown)";
            ActiveShipmentsCount = 0;
            Reference = string.Empty;
            OpenTerminalTransactionID = 0;
            DriverPersonId = 0;
            DriverPersonFullName = string.Empty;
            DriverPersonEMail = string.Empty;
            DriverPersonMobile = string.Empty;
        }
    }
}
