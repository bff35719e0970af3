/*
 * Proof-of-delivery sync progress, Pending or Finished; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum ShippingOrderShipmentProofOfDeliverySyncStatus
	{
		Unknown = 0,
		Pending = 1,
		Finished = 2,
	}
}
