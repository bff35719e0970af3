/*
 * Shipping order kinds; default 0 is Unknown, and values 7 to 9 share their names and numbers with
 * NewShippingOrderType.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum ShippingOrderCategory
	{
        Unknown = 0, 
        Primary = 1, 
        Pickup = 2, 
        Delivery = 3,
		Interdepartment = 4,
		TerminalEntry = 5,
		TerminalDeparture = 6,
		CustomsDeclarationImport = 7,
		CustomsDeclarationExport = 8,
        FerryBooking = 9, 
    }
}
