/*
 * Unknown is zero and None is one, so unset differs from unsent.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetTransferStatus
    {
        Unknown,
        None,
        Sent
    }
}
