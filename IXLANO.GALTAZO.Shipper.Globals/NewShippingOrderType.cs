/*
 * Choices when creating a shipping order, numbered from 0, so the default is PrimaryDoorToDoor and
 * there is no Unknown member.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum NewShippingOrderType
	{
        PrimaryDoorToDoor = 0,
        PrimaryTerminalToTerminal = 1,
        Pickup = 2,
        Delivery = 3,		
		ProjectSynchronizedDoorToDoor = 4,
		ProjectSynchronizedTerminalToTerminal = 5,
		Interdepartment = 6,
		CustomsDeclarationImport = 7,
		CustomsDeclarationExport = 8,
        FerryBooking = 9, 
	}
}
