/*
 * Resource state, either Active or Disabled; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ResourceStatus
    {
        Unknown = 0,
        Active = 1,
        Disabled = 2,
    }
}
