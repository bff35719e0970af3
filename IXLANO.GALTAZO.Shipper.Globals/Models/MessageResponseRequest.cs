/*
 * Carries a response to the message with the given ID, as a MessageResponse value plus text; the
 * defaults are ID 0, Unknown and an empty string.
 */
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class MessageResponseRequest
    {
        public int MessageID { get; set; }

        public MessageResponse MessageResponse { get; set; }

        public string MessageText { get; set; }

        public MessageResponseRequest()
        {
            MessageID = 0;
            MessageResponse = MessageResponse.Unknown;
            MessageText = string.Empty;
        }
    }
}
