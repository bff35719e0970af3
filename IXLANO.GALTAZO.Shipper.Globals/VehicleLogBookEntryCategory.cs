/*
 * Vehicle log book entry kinds, Loaded or Empty; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum VehicleLogBookEntryCategory
    {
        Unknown = 0,
        None = 1, 
        Loaded = 2,
        Empty = 3,
    }
}
