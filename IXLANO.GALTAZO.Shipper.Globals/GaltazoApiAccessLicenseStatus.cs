/*
 * Whether an API access license is Active or Disabled; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoApiAccessLicenseStatus
    {
        Unknown = 0,
        Active = 1,
        Disabled = 2,
    }
}
