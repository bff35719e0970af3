/*
 * Short form of an inventory audit with only ID, description, start date and status. Its defaults
 * match those of InventoryAudit, with the start date taken from DateTime.Today at construction.
 */
using System;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class InventoryAuditInfo
    {
        public int ID { get; set; }

        public string Description { get; set; }

        public DateTime StartDate { get; set; }

        public string Status { get; set; }

        public InventoryAuditStatus InventoryAuditStatus { get; set; }

        public InventoryAuditInfo()
        {
            ID = 0;
            Description = string.Empty;
            StartDate = DateTime.Today;
            Status = "(unknown)";
            InventoryAuditStatus = InventoryAuditStatus.Unknown;
        }
    }
}
