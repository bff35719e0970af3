/*
 * Time categories: Tentative, FixedTime or Window; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum TimeCategory
	{
		Unknown = 0,
		Tentative = 1,
		FixedTime = 2, 
		Window = 3,
	}
}
