/*
 * Whether LDM is auto-filled from product unit and volume.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum ShipmentLdmAutoFillPolicy
	{
		Unknown = 0, 
		Disabled = 1, 
		AutoFillBasedOnProductUnitAndVolume = 2,
	}
}
