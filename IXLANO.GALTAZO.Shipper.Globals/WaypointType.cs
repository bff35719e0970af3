/*
 * Waypoint kinds, such as loading, delivery, vessel and border crossings; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum WaypointType
    {
        Unknown = 0, 
        Via = 1,
        Loading = 2, 
        Delivery = 3, 
        Vessel = 4, 
        BorderCrossing = 5,
        EUBorderCrossing = 6,
    }
}
