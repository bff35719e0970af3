/*
 * Whether the project accounting date starts from the start or end date.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum ProjectAccountingDateInitMode
    {
        Unknown = 0, 
        UseProjectStartDate = 1,
        UseProjectEndDate = 2,
    }
}
