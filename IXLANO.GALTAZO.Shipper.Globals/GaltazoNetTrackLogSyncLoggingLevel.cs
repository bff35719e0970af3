/*
 * Unknown is zero, so an unset level defaults to it, not Regular.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetTrackLogSyncLoggingLevel
    {
        Unknown,
        Regular,
        Detailed
    }
}
