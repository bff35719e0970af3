/*
 * Which related documents go with invoicing; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InvoicingDocumentsPolicy
    {
        Unknown = 0,
        None = 1,
		IncludeAllRelatedPublicDocuments = 2, 
        IncludeRelatedPodDocuments = 3,
    }
}
