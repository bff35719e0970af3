/*
 * Carries a tax group's ID and name and its default income and expense article IDs, each starting
 * at 0 or an empty string.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TaxGroupDTO
    {
        public int ID { get; set; } = 0;
        public string Name { get; set; } = string.Empty;
        public int DefaultIncomeArticleID { get; set; } = 0;      
        public int DefaultExpenseArticleID { get; set; } = 0;
    }
}
