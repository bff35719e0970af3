/*
 * Insurance contract kinds, with Other placed apart at 999; default Unknown.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum InsuranceContractCategory
    {
        Unknown = 0,
        CMR = 1,
        Vehicle = 2,
        MotorHullInsurance = 3,
        Other = 999,
    }
}
