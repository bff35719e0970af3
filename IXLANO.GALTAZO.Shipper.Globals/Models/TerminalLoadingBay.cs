namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TerminalLoadingBay in the GALTAZO Shipper
    /// </summary>
    public class TerminalLoadingBay
    {
        /// <summary>
        /// Gets or sets a unique identifier 
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Gets or sets the unique identifier of a Terminal (see Terminal class)
        /// </summary>
        public int TerminalID { get; set; }
        /// <summary>
        /// Gets or sets the Name of the Loading Bay
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Description of the Loading Bay
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the ResourceStatus of the Loading Bay
        /// </summary>
        public ResourceStatus ResourceStatus { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public TerminalLoadingBay()
        {
            // Every field gets a defined value, so a bay built here is never left with null text.
            // A zero ID and zero TerminalID mean the bay is not saved yet and not tied to a
            // terminal.
            this.ID = 0;
            this.TerminalID = 0;
            this.Name = this.Description = string.Empty;
            // Unknown is the enum's default value. It stays until a real status is set.
            this.ResourceStatus = ResourceStatus.Unknown;
        }
    }
}
