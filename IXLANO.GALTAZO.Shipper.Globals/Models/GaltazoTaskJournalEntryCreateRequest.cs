namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a request to create a GaltazoTaskJournalEntry in Shipper GALTAZO
    /// (Service: SUBMIT_GALTAZO_TASK_JOURNAL_ENTRY_CREATE_REQUEST)
    /// </summary>
    public class GaltazoTaskJournalEntryCreateRequest
    {
        /// <summary>
        /// The GaltazoTask id
        /// </summary>
        public int TaskID { get; set; }
        /// <summary>
        /// The JournalEntryCategoryID
        /// </summary>
        public int JournalEntryCategoryID { get; set; }
        /// <summary>
        /// The Subject
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// The Content
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public GaltazoTaskJournalEntryCreateRequest()
        {
            // JournalEntryCategoryID is not set here and keeps its default value of 0. A zero
            // TaskID means no task is linked.
            TaskID = 0;
            Subject = Content = string.Empty;
        }
    }
}
