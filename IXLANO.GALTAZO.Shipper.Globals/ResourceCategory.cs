/*
 * Resource kinds; TerminalLoadingBay sits at 10, and default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ResourceCategory
    {
        Unknown = 0, 
        None = 1, 
        TerminalLoadingBay = 10, 
    }
}
