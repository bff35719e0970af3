/*
 * Whether a track log entry was Automatic or entered manually.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TrackLogEntryOrigin
    {
        Unknown = 0, 
        Automatic = 1,
        ManualEntry = 2,
    }
}
