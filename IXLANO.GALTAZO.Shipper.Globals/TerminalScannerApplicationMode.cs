/*
 * How the terminal scanner application behaves; Disabled is 1, default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum TerminalScannerApplicationMode
	{
		Unknown = 0, 
		Disabled = 1,
        GenerateTrackLogAndUpdateStatuses = 2,
        GenerateScanLogForTerminalModule = 3,
    }
}
