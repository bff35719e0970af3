/*
 * Returns a project ID with its shipping order and that order's PDF bytes. ShippingOrder starts as
 * a new empty object, while ShippingOrderPDF stays null until a caller fills it.
 */
using System.ComponentModel.DataAnnotations;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class FTLProjectShippingOrderCreateOrUpdateResponse
    {
        public int ProjectID { get; set; }

        public ShippingOrder ShippingOrder { get; set; }

        public byte[] ShippingOrderPDF { get; set; }

        public FTLProjectShippingOrderCreateOrUpdateResponse()
        {
            ProjectID = 0;
            ShippingOrder = new ShippingOrder();
            ShippingOrderPDF = null;
        }
    }
}
