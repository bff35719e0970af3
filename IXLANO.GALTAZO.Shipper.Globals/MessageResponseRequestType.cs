/*
 * Whether a message requires acknowledgment; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum MessageResponseRequestType
    {
        Unknown = 0,
        None = 1,
		AcknowledgmentRequired = 2,
    }
}
