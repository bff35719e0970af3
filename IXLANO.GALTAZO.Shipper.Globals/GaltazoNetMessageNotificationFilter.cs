/*
 * Notification filter choices, with DisableAll at 99; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetMessageNotificationFilter
    {
        Unknown = 0, 
        ShowAll = 1, 
        DisableAll = 99
    }
}
