/*
 * Project division, such as FullLoad or Groupage; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectDivision
    {
        Unknown = 0,
        Unspecified = 1,
        FullLoad = 2,
        Groupage = 3,
    }
}
