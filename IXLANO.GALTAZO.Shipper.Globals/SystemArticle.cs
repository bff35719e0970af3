/*
 * Built-in cost articles grouped by tens: 10s fuel and AdBlue, 20s truck and trailer daily costs,
 * 30s driver costs, 40 road toll, 50 VAT reclaim, and Other placed apart at 999.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum SystemArticle
    {
        Unknown = 0, 
        Fuel = 10, 
        AdBlue = 11, 
        TruckDailyCost = 20, 
        TrailerDailyCost = 21, 
        DriverDailyCost = 30,
        DriverDailyCost2 = 31,
        DriverDomesticHourlyCost = 32, 
        DriverSalary = 33,
        DriverWorkingHourInGermany = 34,
        DriverWorkingHourInFrance = 35, 
        RoadToll = 40,
        VATReclaimService = 50,
        Other = 999, 
    }
}
