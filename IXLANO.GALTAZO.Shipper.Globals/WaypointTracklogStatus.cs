/*
 * Whether a waypoint has any track log records; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum WaypointTracklogStatus
	{
		Unknown = 0, 
		NoRecords = 1, 
		RecordsExists = 2,
	}
}
