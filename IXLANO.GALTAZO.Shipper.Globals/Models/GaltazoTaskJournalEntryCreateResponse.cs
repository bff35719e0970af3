using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a response to a GALTAZO Task journal entry create request
    /// </summary>
    public class GaltazoTaskJournalEntryCreateResponse
    {
        /// <summary>
        /// The JournalEntry
        /// </summary>
        public JournalEntry JournalEntry { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public GaltazoTaskJournalEntryCreateResponse()
        {
            // JournalEntry is created up front, so the response never starts with a null entry.
            JournalEntry = new JournalEntry();
        }
    }
}
