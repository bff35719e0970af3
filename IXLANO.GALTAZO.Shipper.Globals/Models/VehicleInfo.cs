/*
 * Holds one vehicle's descriptive data. The category, status and default trailer each come as an
 * ID or enum paired with a display-name string. The parameterless constructor gives every member a
 * zero, Unknown or empty-string default, so no string starts out null.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class VehicleInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// VehicleCategory and VehicleCategoryName are set independently, so whoever changes one
        /// must keep the other in step.
        /// </summary>
        public VehicleCategory VehicleCategory { get; set; }
        public string VehicleCategoryName { get; set; }
        public VehicleStatus VehicleStatus { get; set; }
        public string VehicleStatusName { get; set; }
        public int DefaultTrailerVehicleID { get; set; }
        public string DefaultTrailerVehicleName { get; set; }
        public string ILUCode { get; set; }
        public int DefaultDriverPersonID { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public VehicleInfo()
        {
            ID = 0;
            Name = Description = string.Empty;
            VehicleCategory = VehicleCategory.Unknown;
            VehicleCategoryName = string.Empty;
            VehicleStatus = VehicleStatus.Unknown;
            VehicleStatusName = string.Empty;
            DefaultTrailerVehicleID = 0;
            DefaultTrailerVehicleName = string.Empty;
            ILUCode = string.Empty;
            DefaultDriverPersonID = 0;
            Make = Model = string.Empty;
        }
    }
}
