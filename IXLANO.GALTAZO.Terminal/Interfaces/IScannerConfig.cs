namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    /// <summary>
    /// Marker for a reader-specific configuration handed to IScanner.SetConfig.
    /// </summary>
    public interface IScannerConfig
    {
    }
}
