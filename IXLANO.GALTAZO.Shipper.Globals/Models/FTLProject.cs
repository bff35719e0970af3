/*
 * Extends Project with the shipments, shipping order, sales order, estimated expense lines,
 * journal entries and track log entries that belong to it. Both constructors leave each of these
 * members as a new empty object or list, so none starts null.
 */
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class FTLProject : Project
    {
        public List<ShipmentDetails> Shipments { get; set; }

        public ShippingOrder ShippingOrder { get; set; }

        public SalesOrderDetails SalesOrder { get; set; }

        public List<ProjectEstimatedExpenseLine> EstimatedExpenseLines { get; set; }

        public List<JournalEntry> JournalEntries { get; set; }

        public List<TrackLogEntry> TrackLogEntries { get; set; }

        public FTLProject()
            : base()
        {
            Shipments = new List<ShipmentDetails>();
            ShippingOrder = new ShippingOrder();
            SalesOrder = new SalesOrderDetails();
            EstimatedExpenseLines = new List<ProjectEstimatedExpenseLine>();
            JournalEntries = new List<JournalEntry>();
            TrackLogEntries = new List<TrackLogEntry>();
        }

        public FTLProject(Project project)
        {
            // Copies each public property of the given project onto this instance by name through
            // reflection. The base constructor has already run, so these values overwrite its
            // defaults.
            foreach (var prop in project.GetType().GetProperties())
            {
                GetType().GetProperty(prop.Name).SetValue(this, prop.GetValue(project, null), null);
            }

            // These run after the copy, so when the argument is itself an FTLProject its
            // collections are replaced by new empty ones rather than shared.
            Shipments = new List<ShipmentDetails>();
            ShippingOrder = new ShippingOrder();
            SalesOrder = new SalesOrderDetails();
            EstimatedExpenseLines = new List<ProjectEstimatedExpenseLine>();
            JournalEntries = new List<JournalEntry>();
            TrackLogEntries = new List<TrackLogEntry>();
        }
    }
}
