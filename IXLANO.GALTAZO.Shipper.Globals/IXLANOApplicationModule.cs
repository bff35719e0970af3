/*
 * Module identifiers numbered 400 to 404; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum IXLANOApplicationModule
    {
		Unknown = 0,
		MARKUSXSPED = 400,
		GALTAZOExtranet = 401,
		GALTAZODriver = 402, 
		GALTAZOTerminal = 403,
		GALTAZOShipper = 404, 
    }
}
