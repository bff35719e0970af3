/*
 * Transport modes from Road to Multimodal; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TransportType
    {
        Unknown = 0,
        Road = 1,
        Sea = 2,
        Air = 3,
        Train = 4,
        Multimodal = 5,
    }
}
