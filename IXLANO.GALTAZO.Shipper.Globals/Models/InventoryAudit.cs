/*
 * Describes an inventory audit at one terminal, with its status kept both as text and as an enum,
 * the responsible person, and a list of zone infos. The constructor dates a new audit to
 * DateTime.Today, labels its status "(unknown)" with the Unknown enum, and starts the zone list
 * empty.
 */
using System;
using System.Collections.Generic;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class InventoryAudit
    {
        public int ID { get; set; }

        public int TerminalID { get; set; }

        public string TerminalName { get; set; }

        public string Description { get; set; }

        public DateTime StartDate { get; set; }

        public string Status { get; set; }

        public InventoryAuditStatus InventoryAuditStatus { get; set; }

        /// <summary>
        /// ID of the person created the Inventory Audit
        /// </summary>
        public int ResponsiblePersonID { get; set; }

        public string ResponsiblePersonName { get; set; }

        public string Comments { get; set; }

        public List<InventoryAuditZoneInfo> InventoryAuditZoneInfos { get; set; }

        public InventoryAudit()
        {
            ID = 0;

            TerminalID = 0;
            TerminalName = string.Empty;

            Description = string.Empty;
            // DateTime.Today has no time part and comes from the local clock of the machine that
            // creates the object.
            StartDate = DateTime.Today;

            // The text status and the enum are separate fields; nothing here keeps them in step.
            Status = "(unknown)";
            InventoryAuditStatus = InventoryAuditStatus.Unknown;

            ResponsiblePersonID = 0;
            ResponsiblePersonName = string.Empty;

            Comments = string.Empty;

            InventoryAuditZoneInfos = new List<InventoryAuditZoneInfo>();
        }
    }
}
