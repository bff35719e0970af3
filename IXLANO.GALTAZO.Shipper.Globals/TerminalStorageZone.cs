/*
 * Terminal storage zones; only None besides the default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TerminalStorageZone
    {
        Unknown = 0,
        None = 1,
    }
}
