/*
 * Carries one month's net expense-invoice sum, with the month given as number, full name and short
 * name.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ExpenseInvoiceNetSumPerMonth
    {
        public int MonthNumber { get; set; }
        public string MonthName { get; set; }
        public string MonthShortName { get; set; }
        public decimal NetSum { get; set; }
    }
}
