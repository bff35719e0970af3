/*
 * Vessel booking states: Draft, Canceled or Confirmed; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum VesselBookingStatus
	{
		Unknown = 0, 
		Draft = 1, 
		Canceled = 2,
		Confirmed = 3, 
	}
}
