using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a GaltazoTask in the GALTAZO Shipper
    /// </summary>
    public class GaltazoTask
    {
        /// <summary>
        /// Unique identifier
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// The TaskStatus
        /// </summary>
        public TaskStatus TaskStatus { get; set; }
        /// <summary>
        /// The TaskStatusName
        /// </summary>
        public string TaskStatusName { get; set; }
        /// <summary>
        /// The TaskPriority
        /// </summary>
        public TaskPriority TaskPriority { get; set; }
        /// <summary>
        /// The TaskPriorityName
        /// </summary>
        public string TaskPriorityName { get; set; }
        /// <summary>
        /// The TaskCategoryID
        /// </summary>
        public int TaskCategoryID { get; set; }
        /// <summary>
        /// The TaskCategoryName
        /// </summary>
        public string TaskCategoryName { get; set; }
        /// <summary>
        /// The DueDate
        /// </summary>
        public DateTime DueDate { get; set; }
        /// <summary>
        /// The CreationDate
        /// </summary>
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// The Subject
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// The Comments
        /// </summary>
        public string Comments { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public GaltazoTask()
        {
            // Zero and Unknown values mean not set. The name fields are separate text and are not
            // derived from the enums.
            ID = 0;
            TaskStatus = TaskStatus.Unknown;
            TaskStatusName = string.Empty;
            TaskPriority = TaskPriority.Unknown;
            TaskPriorityName = string.Empty;
            TaskCategoryID = 0;
            TaskCategoryName = String.Empty;
            // MinValue stands for "not set" on both DueDate and CreationDate, because neither can
            // be null.
            DueDate = CreationDate = DateTime.MinValue;
            Subject = Comments = string.Empty;
        }
    }
}
