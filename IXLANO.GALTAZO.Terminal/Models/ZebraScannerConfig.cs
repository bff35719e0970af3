using IXLANO.GALTAZO.Terminal.Interfaces;

namespace IXLANO.GALTAZO.Terminal.Models
{
    /// <summary>
    /// DataWedge decoder switches for the Zebra scanner; the pages switch UPC-E0 and UPC-E1 off.
    /// </summary>
    public class ZebraScannerConfig : IScannerConfig
    {
        public bool IsUPCE0 { get; set; } = true;
        public bool IsUPCE1 { get; set; } = true;
    }
}
