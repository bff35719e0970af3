/*
 * Application identifiers: GALTAZO30 carries 30 and Unknown the default 0.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum IXLANOApplication
	{
		Unknown = 0,
		GALTAZO30 = 30,
	}
}
