using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents the GaltazoTaskDetails in the GALTAZO Shipper
    /// </summary>
    public class GaltazoTaskDetails
    {
        /// <summary>
        /// The Task object
        /// </summary>
        public GaltazoTask Task { get; set; }
        /// <summary>
        /// A collection of journal entries
        /// </summary>
        public List<JournalEntry> JournalEntries { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public GaltazoTaskDetails()
        {
            // The task and the journal list are created up front, so neither starts null.
            Task = new GaltazoTask();
            JournalEntries = new List<JournalEntry>();
        }
    }
}
