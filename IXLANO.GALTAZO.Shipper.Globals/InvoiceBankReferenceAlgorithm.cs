/*
 * Bank reference algorithm choices for invoices, numbered 1 to 6, with None at 1; default 0 is
 * Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoiceBankReferenceAlgorithm
    {
        Unknown = 0,
        None = 1,
        CompanySpecific = 2,
        NordeaFinance = 3,
        InvoiceNumberPlusChecksum = 4,
        InvoiceNumberAsNorwegianKIDNumberMod10 = 5,
        SGFinans = 6,
    }
}
