/*
 * Categories of network messages, numbered 1 to 7, such as shipping orders, invoices and projects;
 * default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
	public enum GaltazoNetMessageCategory
	{
        Unknown = 0, 
        ShippingOrder = 1, 
        Invoice = 2,
        SalesOrder = 3,
        ExtranetMessage = 4,
        ObjectNotification = 5,
		Project = 6,
        GatewayNotification = 7,
    }
}
