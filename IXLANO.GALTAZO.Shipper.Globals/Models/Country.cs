/*
 * Plain country record with a numeric ID, a display name and a code.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Country
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
