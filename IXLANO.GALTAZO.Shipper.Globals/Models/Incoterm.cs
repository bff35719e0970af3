/*
 * Pairs an incoterm ID with its name; without a constructor, Name starts null.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Incoterm
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
