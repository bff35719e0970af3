/*
 * Holds one income article as a flat record in which each ID for unit, group, tax, currency and
 * add-on service sits beside its display name, together with fuel-surcharge handling and revenue
 * type. The constructor sets every property: empty strings for the texts, ID 1 with fixed labels
 * for unit, group, tax and currency, zero tax rate and price, sales revenue,
 * FuelSurchargeDoesNotApply, and the None add-on service.
 */
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class IncomeArticle
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int ProductUnitID { get; set; }
        public string ProductUnitName { get; set; }
        public int IncomeArticleGroupID { get; set; }
        public string IncomeArticleGroupName { get; set; }
        public IncomeArticleFuelSurchargeHandling IncomeArticleFuelSurchargeHandling { get; set; }
        public RevenueType RevenueType { get; set; }
        public int TaxID { get; set; }
        public string TaxName { get; set; }
        public decimal TaxRate { get; set; }
        public int CurrencyID { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyLabel { get; set; }
        public decimal DefaultUnitPrice { get; set; }
        public int AddOnServiceID { get; set; }
        public string AddOnServiceName { get; set; }
        public string AccountingCode { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public IncomeArticle()
        {
            ID = 0;
            Name = Code = AccountingCode = Comments = string.Empty;
            ProductUnitID = 1;
            ProductUnitName = "(none)";
            IncomeArticleGroupID = 1;
            IncomeArticleGroupName = "Default";
            IncomeArticleFuelSurchargeHandling = IncomeArticleFuelSurchargeHandling.FuelSurchargeDoesNotApply;
            RevenueType = RevenueType.SalesRevenue;
            TaxID = 1;
            TaxName = "(none)";
            TaxRate = 0;
            CurrencyID = 1;
            CurrencyName = "Euro";
            CurrencyLabel = "EUR";
            DefaultUnitPrice = 0.0M;
            // AddOnServiceID is an int, so the enum value is cast when stored; code comparing it
            // with AddOnService members needs the same cast.
            AddOnServiceID = (int)AddOnService.None;
            AddOnServiceName = "(none)";
        }
    }
}
