/*
 * Message states from New through Processed or Rejected; default is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetMessageStatus
    {
        Unknown = 0, 
        New = 1, 
        Read = 2,
		Processed = 3, 
		Rejected = 4,
    }
}
