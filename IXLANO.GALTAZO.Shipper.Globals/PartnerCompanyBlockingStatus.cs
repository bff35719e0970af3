/*
 * Partner company blocking state, None or Halted; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum PartnerCompanyBlockingStatus
    {
        Unknown = 0,
        None = 1,
        Halted = 2,
    }
}
