/*
 * Built-in income article markers; Invisible is 100, and default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum SystemIncomeArticle
    {
        Unknown = 0,
        None = 1, 
        Invisible = 100,
    }
}
