/*
 * Describes one vehicle returned by a search: its ID and name, its company by ID and name, and its
 * active drivers as Person objects. The driver list starts empty, not null.
 */
using System.Collections.Generic;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class SearchVehicleResponse
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int CompanyID { get; set; }
        public string CompanyName { get; set; }
        public List<Person> ActiveDrivers { get; set; }

        public SearchVehicleResponse()
        {
            ID = 0;
            Name = string.Empty;
            CompanyID = 0;
            CompanyName = string.Empty;
            ActiveDrivers = new List<Person>();
        }
    }
}
