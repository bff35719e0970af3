/*
 * Resource allocation states from New through VehicleArrived and InProgress to Completed; default
 * 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ResourceAllocationStatus
    {
        Unknown = 0,
        New = 1,
        Canceled = 2,
        Acknowledged = 3,
        VehicleArrived = 4, 
        InProgress = 5, 
        Completed = 6,
    }
}
