/*
 * Holds one project as a flat record. Status, category and main transport type appear both as an
 * enum and as a name; each traffic line, company, hauler, driver, vehicle, responsible person and
 * remote data source is an ID beside its name; and profit-sharing mode and percentage sit with
 * three net partner amounts. The constructor sets every property, so no string starts null.
 * FTLProject's copying constructor sets each of these properties by name through reflection, so
 * any property added here needs a public setter, or that constructor throws.
 */
using System;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Project
    {
        public int ID { get; set; }
        public ProjectStatus ProjectStatus { get; set; }
        public string ProjectStatusName { get; set; }
        public ProjectCategory ProjectCategory { get; set; }
        public string ProjectCategoryName { get; set; }
        public Globals.TransportType MainTransportType { get; set; }
        public string MainTransportTypeName { get; set; }
        public int TrafficLineID { get; set; }
        public string TrafficLineName { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }
        public int MeltavoCompanyID { get; set; }
        public string MeltavoCompanyName { get; set; }
        /// <summary>
        /// A new project starts with mode Unknown and percentage 0, so no profit share is set until
        /// a caller chooses one.
        /// </summary>
        public ProjectProfitSharingMode ProjectProfitSharingMode { get; set; }
        public decimal ProfitSharePercentage { get; set; }
        /// <summary>
        /// The three Meltavo partner figures are net amounts and all start at zero.
        /// </summary>
        public decimal MeltavoPartnerOutstandingEstimatedNetRevenue { get; set; }
        public decimal MeltavoPartnerOutstandingEstimatedNetExpense { get; set; }
        public decimal MeltavoPartnerOverheadNetExpense { get; set; }
        /// <summary>
        /// Hauler, driver, truck and trailer each come as an ID plus display text; 0 with an empty
        /// string is the unset state the constructor gives.
        /// </summary>
        public int HaulerCompanyID { get; set; }
        public string HaulerCompanyName { get; set; }
        public int DriverPersonID { get; set; }
        public string DriverName { get; set; }
        public int TruckVehicleID { get; set; }
        public string Truck { get; set; }
        public int TrailerVehicleID { get; set; }
        public string Trailer { get; set; }
        /// <summary>
        /// All three dates default to DateTime.MinValue, so an unset date is found by comparing
        /// with MinValue; these are not nullable.
        /// </summary>
        public DateTime AccountingDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int ResponsiblePersonID { get; set; }
        public string ResponsiblePersonName { get; set; }
        public string Comments { get; set; }
        public Guid GUID { get; set; }
        public int RemoteDataSourceID { get; set; }
        public string RemoteDataSourceName { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public Project()
        {
            ID = 0;
            ProjectStatus = ProjectStatus.Unknown;
            ProjectStatusName = string.Empty;
            ProjectCategory = ProjectCategory.Unknown;
            ProjectCategoryName = string.Empty;
            MainTransportType = Globals.TransportType.Unknown;
            MainTransportTypeName = string.Empty;
            TrafficLineID = 0;
            TrafficLineName = string.Empty;
            Reference = Description = string.Empty;
            MeltavoCompanyID = 0;
            MeltavoCompanyName = string.Empty;
            ProjectProfitSharingMode = ProjectProfitSharingMode.Unknown;
            ProfitSharePercentage = 0.0M;
            MeltavoPartnerOutstandingEstimatedNetRevenue = MeltavoPartnerOutstandingEstimatedNetExpense = MeltavoPartnerOverheadNetExpense = 0.0M;
            HaulerCompanyID = 0;
            HaulerCompanyName = string.Empty;
            DriverPersonID = 0;
            DriverName = string.Empty;
            TruckVehicleID = TrailerVehicleID = 0;
            Truck = Trailer = string.Empty;
            StartDate = EndDate = AccountingDate = DateTime.MinValue;
            ResponsiblePersonID = 0;
            ResponsiblePersonName = string.Empty;
            Comments = string.Empty;
            GUID = Guid.Empty;
            RemoteDataSourceID = 0;
            RemoteDataSourceName = string.Empty;
        }
    }
}
