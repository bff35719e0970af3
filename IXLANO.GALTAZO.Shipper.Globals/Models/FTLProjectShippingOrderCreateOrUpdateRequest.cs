/*
 * Names a project by ID and carries a flag about returning the shipping order printout layout; the
 * ID starts at 0 and the flag starts false.
 */
using System.ComponentModel.DataAnnotations;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class FTLProjectShippingOrderCreateOrUpdateRequest
    {
        public int ProjectID { get; set; }

        public bool IsReturnShippingOrderPrintoutLayout { get; set; }

        public FTLProjectShippingOrderCreateOrUpdateRequest()
        {
            ProjectID = 0;
            IsReturnShippingOrderPrintoutLayout = false;
        }
    }
}
