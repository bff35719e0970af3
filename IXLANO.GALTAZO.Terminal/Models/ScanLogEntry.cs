namespace IXLANO.GALTAZO.Terminal.Models
{
    /// <summary>
    /// An entry of the data store's local barcode buffer.
    /// </summary>
    public class ScanLogEntry
    {
        public string Barcode { get; set; }
    }
}
