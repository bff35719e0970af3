namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents the default states of an expense article 
    /// </summary>
    public enum ExpenseArticleStatus
    {
        /// <summary>
        /// Unknown value
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Active
        /// </summary>
        Active = 1,
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled = 2
    }
}
