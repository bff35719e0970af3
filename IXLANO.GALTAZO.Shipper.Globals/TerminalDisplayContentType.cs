/*
 * Terminal display content kinds; only TerminalBooking besides the default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum TerminalDisplayContentType
	{
		Unknown = 0, 
		TerminalBooking = 1,
	}
}
