/*
 * Turns notification sounds on or off; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum GaltazoNetMessageNotificationSounds
    {
        Unknown = 0, 
        Enabled = 1, 
        Disabled = 2
    }
}
