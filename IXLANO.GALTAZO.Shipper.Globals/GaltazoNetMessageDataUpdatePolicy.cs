/*
 * Whether incoming message data may overwrite existing objects; default is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum GaltazoNetMessageDataUpdatePolicy
	{
		Unknown = 0, 
		UpdateAll = 1,
		DoNotUpdateExistingObjects = 2,
	}
}
