/*
 * Summarises the conversation with one other person: their name and ID, the unread count, the
 * latest message and whether the current user sent it. LastMessage starts as a new empty Message
 * rather than null.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class MessageGroup
    {
        public string OtherPersonName { get; set; }
        public int OtherPersonID { get; set; }
        public int UnreadMessagesCount { get; set; }
        public Message LastMessage { get; set; }
        public bool IsLastMessageFromCurrentUser { get; set; }

        public MessageGroup()
        {
            LastMessage = new Message();
            OtherPersonName = string.Empty;
            UnreadMessagesCount = 0;
            OtherPersonID = 0;
            IsLastMessageFromCurrentUser = false;
        }
    }
}
