/*
 * Carries an order count for one month, given as number, full name and short name.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class OrderCountPerMonth
    {
        public int MonthNumber { get; set; }
        public string MonthName { get; set; }
        public string MonthShortName { get; set; }
        public int Count { get; set; }
    }
}
