namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a TransportType in the GALTAZO Shipper
    /// </summary>
    public class TransportType
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the Name of the TransportType
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public TransportType()
        {
            // The default is Id 1 with the name "Road". These two values must be changed together.
            Id = 1;
            Name = "Road";
        }
    }
}
