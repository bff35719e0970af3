/*
 * Describes one booking of a terminal bay for a time slot, with the booking company, contact,
 * vehicle, trailer and driver mobile. The scheduled start and end are plain DateTime values, while
 * the vehicle's actual arrival and departure are nullable. Type and status each appear twice, as
 * an enum and as a name string, and nothing here keeps each pair in step.
 */
using System;
using System.ComponentModel;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TerminalBooking
    {
        public int ID { get; set; }
        public int TerminalBayResourceID { get; set; }
        public string TerminalBayName { get; set; }
        public DateTime StartDateAndTimeUTC { get; set; }
        public DateTime EndDateAndTimeUTC { get; set; }
        public DateTime? VehicleArrivedDateAndTimeUTC { get; set; }
        public DateTime? VehicleDepartedDateAndTimeUTC { get; set; }        
        public string Reference { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public ResourceAllocationType ResourceAllocationType { get; set; }
        public string ResourceAllocationTypeName { get; set; }
        public ResourceAllocationStatus ResourceAllocationStatus { get; set; }
        public string ResourceAllocationStatusName { get; set; }
        public int CompanyID { get; set; }
        public string Company { get; set; }
        public string CompanyContact { get; set; }
        public string Vehicle { get; set; }
        public string Trailer { get; set; }
        public string DriverMobile { get; set; }

        /// <summary>
        /// Every string member is given a value below, so none is null on a new instance.
        /// </summary>
        public TerminalBooking()
        {
            ID = 0;
            TerminalBayResourceID = 0;
            TerminalBayName = string.Empty;
            // Start and end both begin at DateTime.MinValue, so an unfilled booking has a
            // zero-length slot. Nothing here checks that the end follows the start.
            StartDateAndTimeUTC = EndDateAndTimeUTC = DateTime.MinValue;            
            // The arrival and departure times start as null, unlike the slot times, which start at
            // MinValue.
            VehicleDepartedDateAndTimeUTC = VehicleArrivedDateAndTimeUTC = null;            
            Description = Comments = string.Empty;
            Reference = string.Empty;
            ResourceAllocationType = ResourceAllocationType.Unknown;
            ResourceAllocationTypeName = string.Empty;
            ResourceAllocationStatus = ResourceAllocationStatus.Unknown;
            ResourceAllocationStatusName = string.Empty;
            CompanyID = 0;
            CompanyContact = Company = string.Empty;
            Trailer = Vehicle = DriverMobile = string.Empty;
        }

    }
}
