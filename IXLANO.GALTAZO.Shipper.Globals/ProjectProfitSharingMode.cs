/*
 * Profit sharing mode for projects, None or MELTAVO; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectProfitSharingMode
    {
        Unknown = 0,
        None = 1,
        MELTAVO = 2,
    }
}
