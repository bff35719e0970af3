/*
 * Invoice series kinds; TurkeyDomestic uses 666, and default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoiceSeriesCategory
    {
        Unknown = 0,
        Regular = 1,
        Internal = 2,
        TurkeyDomestic = 666,
    }
}
