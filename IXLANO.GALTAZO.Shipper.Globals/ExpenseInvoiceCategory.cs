namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents the categories (types) of Expense Invoices available 
    /// </summary>
    public enum ExpenseInvoiceCategory
    {
        /// <summary>
        /// Unknown category
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Expense / Debet invoice
        /// </summary>
        Regular = 1,
        /// <summary>
        /// Expense, Credit note
        /// </summary>
        CreditNote = 90,
        /// <summary>
        /// Expense, Other
        /// </summary>
        Other = 92
    }
}
