/*
 * Holds one expense article as a flat record in which each ID for unit, group, tax and currency
 * sits beside a text field naming the same item. The constructor sets every property: empty
 * strings for the texts, ID 1 with fixed labels for unit, group, tax and currency, the Regular
 * expense type, and zero for tax rate and default price.
 */
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ExpenseArticle
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int ProductUnitID { get; set; }
        public string ProductUnitName { get; set; }
        public int ExpenseArticleGroupID { get; set; }
        public string ExpenseArticleGroupName { get; set; }
        public ExpenseType ExpenseType { get; set; }
        public int TaxID { get; set; }
        public string TaxName { get; set; }
        public decimal TaxRate { get; set; }
        public int CurrencyID { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyLabel { get; set; }
        public decimal DefaultUnitPrice { get; set; }
        public string AccountingCode { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public ExpenseArticle()
        {
            ID = 0;
            Name = Code = AccountingCode = Comments = string.Empty;
            // Each default ID of 1 is paired with a hard-coded label, and nothing links the two,
            // so a caller who changes an ID must also set the matching name field.
            ProductUnitID = 1;
            ProductUnitName = "(none)";
            ExpenseArticleGroupID = 1;
            ExpenseArticleGroupName = "Default";
            ExpenseType = ExpenseType.Regular;
            TaxID = 1;
            TaxName = "(none)";
            TaxRate = 0;
            CurrencyID = 1;
            CurrencyName = "Euro";
            CurrencyLabel = "EUR";
            DefaultUnitPrice = 0.0M;
        }
    }
}
