/*
 * Task progress states; inside this namespace the name means this enum, not
 * System.Threading.Tasks.TaskStatus.
 */
using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TaskStatus
    {
        Unknown = 0, 
        NotStarted = 1, 
        Canceled = 2, 
        InProgress = 3, 
        Obstructed = 4,
        Completed = 5,
    }
}
