/*
 * Track log sync progress, Pending or Finished; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum ShippingOrderShipmentTrackLogSyncStatus
	{
		Unknown = 0,
		Pending = 1,
		Finished = 2,
	}
}
