/*
 * Days numbered Monday 1 to Sunday 7, unlike System.DayOfWeek, where Sunday is 0.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum Weekday
    {
        Unknown = 0, 
        Monday = 1, 
        Tuesday = 2, 
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7,
    }
}
