/*
 * Holds one journal entry: its category by ID and name, the creating person's ID, the creation
 * time, a subject and its content.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class JournalEntry
    {
        public int ID { get; set; }
        public int JournalEntryCategoryID { get; set; }
        public string JournalEntryCategoryName { get; set; }
        public int CreatedByPersonID { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public JournalEntry()
        {
            ID = 0;
            JournalEntryCategoryID = 0;
            JournalEntryCategoryName = string.Empty;
            CreatedByPersonID = 0;
            // MinValue marks a creation time that has not been set; the constructor does not take
            // the current time.
            CreatedDateTime = DateTime.MinValue;
            Subject = Content = string.Empty;
        }
    }
}
