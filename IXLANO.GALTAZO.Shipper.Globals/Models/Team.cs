/*
 * Describes a team with a name, extranet visibility and an accounting code. A new instance has Id
 * 1 and the name "(none)", is visible in the extranet, and has an empty accounting code.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Team
    {
        #region public properties
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsVisibleInExtranet { get; set; }
        public string AccountingCode { get; set; }
        #endregion


        public Team()
        {
            Id = 1;
            IsVisibleInExtranet = true;
            Name = "(none)";
            AccountingCode = string.Empty;
        }        
    }
}
