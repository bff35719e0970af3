/*
 * Carries a search name, which starts as an empty string.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class SearchTruckRequest
    {
        public string Name { get; set; }

        public SearchTruckRequest()
        {
            Name = string.Empty;
        }
    }
}
