/*
 * Numbered from 0, so the default scanner application mode is Terminal.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ScannerApplicationMode
    {
        Terminal = 0,
        Driver = 1,
    }
}
