/*
 * Whether an income article gets a fuel surcharge; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum IncomeArticleFuelSurchargeHandling
    {
        Unknown = 0,
        FuelSurchargeDoesNotApply = 1,
        ApplyFuelSurcharge = 2,
    }
}
