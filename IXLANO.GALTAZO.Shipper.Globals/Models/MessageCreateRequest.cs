namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class MessageCreateRequest
    {
        public Message NewMessage { get; set; }

        /// <summary>
        /// When true, earlier messages between the same two people are to be marked as acknowledged
        /// along with this one.
        /// </summary>
        public bool AutoAcknolwedgePreviousMessagesBetweenPersons { get; set; }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public MessageCreateRequest()
        {
            NewMessage = new Message();
            AutoAcknolwedgePreviousMessagesBetweenPersons = false;
        }
    }
}
