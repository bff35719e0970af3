/*
 * Numbered from 0, so the default input is Camera; ManualEntry and IntegratedScanner follow.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ScannerMode
    {
        Camera = 0,
        ManualEntry = 1,
        IntegratedScanner = 2,
    }
}
