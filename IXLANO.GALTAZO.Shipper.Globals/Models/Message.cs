/*
 * Holds one message between two persons, each given by ID and name, together with a shipping order
 * ID, the kind of response requested, the response given, and UTC times for creation and response.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Message
    {
        public int ID { get; set; }
        public DateTime CreationDateAndTimeUTC { get; set; }
        public int FromPersonID { get; set; }
        public string FromPerson { get; set; }
        public int ToPersonID { get; set; }
        public string ToPerson { get; set; }
        public int ShippingOrderID { get; set; }
        public MessageResponseRequestType MessageResponseRequestType { get; set; }
        public MessageResponse MessageResponse { get; set; }
        /// <summary>
        /// Left null by the constructor, which sets every other property, so it stays null until a
        /// response time is assigned.
        /// </summary>
        public DateTime? ResponseDateAndTimeUTC { get; set; }
        public string MessageText { get; set; }

        public Message()
        {
            ID = 0;
            CreationDateAndTimeUTC = DateTime.MinValue;
            FromPersonID = 0;
            FromPerson = string.Empty;
            ToPersonID = 0;
            ToPerson = string.Empty;
            ShippingOrderID = 0;
            MessageResponseRequestType = MessageResponseRequestType.Unknown;
            MessageResponse = MessageResponse.Unknown;
            MessageText = string.Empty;
        }
    }
}
