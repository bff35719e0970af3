/*
 * Holds one estimated expense line of a project: an expense article, unit price, quantity and line
 * sum in a currency, with nullable links to a company, shipment and shipping order.
 */
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ProjectEstimatedExpenseLine
    {
        public int ID { get; set; }
        public int ExpenseArticleID { get; set; }
        public string ArticleCodeName { get; set; }
        public string ArticleName { get; set; }
        public decimal UnitPriceInCurrency { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Stored separately, not computed here. For example, a unit price of 12.50 and a quantity
        /// of 4 give 50.00 only if the code that fills the line sets it that way.
        /// </summary>
        public decimal LineSumInCurrency { get; set; }
        public int CurrencyID { get; set; }
        public string CurrencyLabel { get; set; }
        public int ProjectID { get; set; }
        /// <summary>
        /// The three nullable links are not set by the constructor, so they start null.
        /// </summary>
        public int? CompanyID { get; set; }
        public int? ShipmentID { get; set; }
        public int? ShippingOrderID { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public ProjectEstimatedExpenseLine()
        {
            ID = 0;
            ExpenseArticleID = 1;
            ArticleName = ArticleCodeName = string.Empty;
            UnitPriceInCurrency = 0.0M;
            LineSumInCurrency = 0.0M;
            Quantity = 0.0M;
            ProjectID = 1;
            CurrencyID = 1;
            CurrencyLabel = "EUR";
        }
    }
}
