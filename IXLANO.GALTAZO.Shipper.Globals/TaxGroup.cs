/*
 * Tax groups numbered 1 to 4, plus Norway at 100; default 0 is Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum TaxGroup
    {
        Unknown = 0,
		NoVAT = 1, 
        Domestic = 2, 
        International = 3, 
        EU = 4,
		Norway = 100,
    }
}
