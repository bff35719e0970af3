/*
 * Task priority from Low 1 to High 3; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TaskPriority
    {
        Unknown = 0, 
        Low = 1, 
        Normal = 2, 
        High = 3,
    }
}
