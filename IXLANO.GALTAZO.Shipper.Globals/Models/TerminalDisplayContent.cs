/*
 * Pairs a display ID with a content type and booking content. A new instance has type Unknown but
 * still holds a fresh TerminalDisplayTerminalBookingContent, so the booking part is not null by
 * default, whatever the type.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TerminalDisplayContent
    {
        public int TerminalDisplayID { get; set; }
        public TerminalDisplayContentType TerminalDisplayContentType { get; set; }
        public TerminalDisplayTerminalBookingContent TerminalBookingContent { get; set; }

        public TerminalDisplayContent()
        {
            TerminalDisplayID = 0;
            TerminalDisplayContentType = TerminalDisplayContentType.Unknown;
            TerminalBookingContent = new TerminalDisplayTerminalBookingContent();
        }
    }
}
