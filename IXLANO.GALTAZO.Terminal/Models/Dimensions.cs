namespace IXLANO.GALTAZO.Terminal.Models
{
    /// <summary>
    /// Package size in centimetres; the result of the dimensions popup (null when cancelled).
    /// </summary>
    public class Dimensions
    {
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
