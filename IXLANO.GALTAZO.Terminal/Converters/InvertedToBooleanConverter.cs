namespace IXLANO.GALTAZO.Terminal.Converters
{
    /// <summary>
    /// The same negation as InverseBoolConverter, under the name the scanner pages use (a loading
    /// flag hides the empty view while it is true).
    /// </summary>
    public class InvertedToBooleanConverter : InverseBoolConverter
    {
    }
}
