/*
 * Flat summary of a project in which status and category appear both as an enum and as a name, and
 * hauler, driver, vehicles, customer and places are plain strings or IDs rather than linked
 * objects. The constructor sets every property, using Unknown for the enums, empty strings, zero
 * IDs and DateTime.MinValue for all four dates.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class FTLProjectInfo
    {
        public int ID { get; set; }
        public ProjectStatus ProjectStatus { get; set; }
        public string ProjectStatusName { get; set; }
        public ProjectCategory ProjectCategory { get; set; }
        public string ProjectCategoryName { get; set; }
        public string TrafficLine { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }
        public string HaulerCompany { get; set; }
        public string DriverName { get; set; }
        public string Truck { get; set; }
        public string Trailer { get; set; }
        public string CustomerCompany { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime? LoadingDate { get; set; }
        public string LoadingCity { get; set; }
        public int LoadingCountryID { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string DeliveryCity { get; set; }
        public int DeliveryCountryID { get; set; }
        public string ResponsiblePersonName { get; set; }

        public FTLProjectInfo()
        {
            ID = 0;
            ProjectStatus = ProjectStatus.Unknown;
            ProjectStatusName = string.Empty;
            ProjectCategory = ProjectCategory.Unknown;
            ProjectCategoryName = string.Empty;
            TrafficLine = string.Empty;
            Reference = Description = string.Empty;
            HaulerCompany = string.Empty;
            DriverName = string.Empty;
            Truck = Trailer = string.Empty;
            CustomerCompany = string.Empty;
            StartDate = EndDate = DateTime.MinValue;
            // Both nullable dates get MinValue here, so HasValue is true on a new instance. An
            // unset loading or delivery date must therefore be recognised by comparing with
            // DateTime.MinValue, not by checking for null.
            LoadingDate = DeliveryDate = DateTime.MinValue;
            LoadingCity = DeliveryCity = string.Empty;
            // A country ID of 0 is the unset state.
            LoadingCountryID = DeliveryCountryID = 0;
            ResponsiblePersonName = string.Empty;
        }
    }
}
