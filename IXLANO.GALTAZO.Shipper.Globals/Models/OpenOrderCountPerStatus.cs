/*
 * Pairs an order status, given by ID and name, with a count.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class OpenOrderCountPerStatus
    {
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public int Count { get; set; }
    }
}
