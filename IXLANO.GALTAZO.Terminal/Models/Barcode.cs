namespace IXLANO.GALTAZO.Terminal.Models
{
    /// <summary>
    /// A scanned barcode; Data is settable so the pages can strip CR/LF terminators in place.
    /// </summary>
    public class Barcode
    {
        public Barcode(string data, string type)
        {
            Data = data;
            Type = type;
        }

        public string Data { get; set; }
        public string Type { get; set; }
    }
}
