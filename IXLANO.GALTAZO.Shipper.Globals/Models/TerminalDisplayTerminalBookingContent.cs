/*
 * Bundles a terminal booking with a terminal transaction. Both are created fresh, so neither is
 * null on a new instance.
 */
namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class TerminalDisplayTerminalBookingContent
    {
        public TerminalBooking TerminalBooking { get; set; }
        public TerminalTransaction TerminalTransaction { get; set; }

        public TerminalDisplayTerminalBookingContent()
        {
            TerminalBooking = new TerminalBooking();
            TerminalTransaction = new TerminalTransaction();
        }
    }
}
