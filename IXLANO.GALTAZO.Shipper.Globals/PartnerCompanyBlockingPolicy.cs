/*
 * Either warns about or disables sending shipping orders to halted companies; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum PartnerCompanyBlockingPolicy
    {
        Unknown = 0,
        WarnWhenSendingShippingOrderToHaltedCompany = 1,
        DisableSendingShippingOrdersToHaltedCompany = 2,
    }
}
