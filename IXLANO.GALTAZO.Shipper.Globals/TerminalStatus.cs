namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Terminal availability; zero is the unset default.
    /// </summary>
    public enum TerminalStatus
    {
        Unknown = 0, 
        Active = 1, 
        Disabled = 2,
        /// <summary>Public ("Público"): open to every customer.</summary>
        Publico = 3,
    }
}
