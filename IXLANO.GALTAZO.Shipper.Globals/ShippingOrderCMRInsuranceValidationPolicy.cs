/*
 * How CMR insurance is checked: None, Warn or disable sending.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum ShippingOrderCMRInsuranceValidationPolicy
	{
		Unknown = 0,
		None = 1, 
		Warn = 2, 
		DisableShippingOrderSending = 3, 
	}
}
