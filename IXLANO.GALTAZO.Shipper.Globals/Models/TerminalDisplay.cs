/*
 * A new display has ID 0, an empty name, description and serial number, and no logo. Its Terminal
 * and TerminalLoadingBay are new instances rather than null.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Logical representation of a terminal display and its terminal assignment.
    /// </summary>
    public class TerminalDisplay
    {
        #region Data members
        public int ID { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string SerialNumber { get; set; } = string.Empty;
        public Terminal Terminal { get; set; }
        public TerminalLoadingBay TerminalLoadingBay { get; set; }
        /// <summary>
        /// Logo is the only reference member left null by default, so code that reads it has to
        /// check for null first.
        /// </summary>
        public byte[] Logo { get; set; } = null;
        #endregion Data members


        #region Constructor
        public TerminalDisplay()
        {
            ID = 0;
            Terminal = new Terminal();
            TerminalLoadingBay = new TerminalLoadingBay();
        }
        #endregion Constructor

    }
}
