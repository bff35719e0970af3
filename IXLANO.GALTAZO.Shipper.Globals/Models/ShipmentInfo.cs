/*
 * Carries only a shipment's ID and goods text, starting at 0 and an empty string, so Goods is not
 * null on a new instance.
 */
using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ShipmentInfo
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public string Goods { get; set; }



        #region constructors
        public ShipmentInfo()
        {
            ID = 0;
            Goods = string.Empty;
        }
        #endregion
    }
}
