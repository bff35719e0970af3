/*
 * Offers two import targets; Unknown is zero, so it is the default.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetMessageTransportOrderImportMode
    {
        Unknown,
        ImportAsSalesOrder,
        ImportAsProject
    }
}
