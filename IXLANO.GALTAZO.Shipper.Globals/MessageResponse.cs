/*
 * Response given to a message, with None at 1; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum MessageResponse
    {
        Unknown = 0,
		None = 1,
		Acknolwedged = 2, 
    }
}
