/*
 * Ways to pick the customer company for a message; default is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum GaltazoNetMessageCustomerCompanySelectionMode
	{
		Unknown = 0,
		UseRemoteDataSourceCompany = 1,
		LocateByNameVatRegNumber = 2,
	}
}
