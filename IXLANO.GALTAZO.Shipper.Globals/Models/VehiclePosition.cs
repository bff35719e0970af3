/*
 * Records one GPS fix for a vehicle: position, course, speed and accuracy at PositionTime, plus
 * the time the record itself was made. The parameterless constructor zeroes every number and sets
 * both times to DateTime.MinValue. The second constructor stamps CreationTimeUTC from the clock,
 * and course, speed and accuracy default to 0.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a vehicle position in the GALTAZO Shipper
    /// </summary>
    public class VehiclePosition
    {
        public int ID { get; set; }
        public int VehicleID { get; set; }
        public DateTime CreationTimeUTC { get; set; }
        public DateTime PositionTime { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Course { get; set; }
        public double SpeedKPH { get; set; }
        public double Accuracy { get; set; }
        public int GpsTrackingProviderID { get; set; }
        public int PersonID { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        public VehiclePosition()
        {
            ID = 0;
            VehicleID = 0;
            CreationTimeUTC = PositionTime = DateTime.MinValue;
            Latitude = Longitude = 0.0d;
            Course = 0.0d;
            SpeedKPH = 0.0d;
            Accuracy = 0.0d;
            GpsTrackingProviderID = 0;
            PersonID = 0;
        }

        /// <summary>
        /// ctor
        /// </summary>
        public VehiclePosition(int vehicleID, DateTime positionTime, double latitude, 
            double longitude, double course = 0d, double speedKPH = 0d, 
            double accuracy = 0d)
        {
            ID = 0;
            VehicleID = vehicleID;
            // CreationTimeUTC comes from the current UTC clock, not from positionTime, so a fix
            // stored late shows two different times; positionTime is kept as passed, with no
            // conversion.
            CreationTimeUTC = DateTime.UtcNow;
            this.PositionTime = positionTime;
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Course = course;
            this.SpeedKPH = speedKPH;
            this.Accuracy = accuracy;
            this.GpsTrackingProviderID = 2; // 2 == Not Defined
            this.PersonID = 0;
        }
    }
}
