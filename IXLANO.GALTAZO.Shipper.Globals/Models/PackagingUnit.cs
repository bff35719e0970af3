/*
 * Packaging unit with an ID, a name and a UNCode value, all left at type defaults.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class PackagingUnit
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string UNCode { get; set; }
    }
}
