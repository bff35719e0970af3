/*
 * Acts as the app's Xamarin.Forms Shell: the constructor loads the XAML layout, then registers
 * string routes so each listed page can be opened through Shell navigation by that route name.
 */
using IXLANO.GALTAZO.Terminal.Views;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal
{
    public partial class AppShell : Xamarin.Forms.Shell
    {
        public AppShell()
        {
            InitializeComponent();
            // Each route name is a literal, so navigation calls must use exactly this text;
            // renaming a page class does not change its route.
            Routing.RegisterRoute("TerminalCheckInPage", typeof(TerminalCheckInPage));
            Routing.RegisterRoute("TerminalTransferZonePage", typeof(TerminalTransferZonePage));
            Routing.RegisterRoute("DriverSearchPage", typeof(DriverSearchPage));
            Routing.RegisterRoute("ShippingOrderCompletedPage", typeof(ShippingOrderCompletedPage));
            Routing.RegisterRoute("TerminalCargoScanPage", typeof(TerminalCargoScanPage));
            Routing.RegisterRoute("TerminalCargoDetailsPage", typeof(TerminalCargoDetailsPage));
            Routing.RegisterRoute("CreateCargoPage", typeof(CreateCargoPage));
            Routing.RegisterRoute("InventoryAuditsPage", typeof(InventoryAuditsPage));
            Routing.RegisterRoute("InventoryAuditDetailsPage", typeof(InventoryAuditDetailsPage));
            Routing.RegisterRoute("InventoryAuditScannerPage", typeof(InventoryAuditScannerPage));
            // This route is taken from the class name via nameof, so it follows a rename of
            // ShippingOrderTabbedPage.
            Routing.RegisterRoute(nameof(ShippingOrderTabbedPage), typeof(ShippingOrderTabbedPage));
            // This route is all lowercase, unlike the others, so callers must use it in that form.
            Routing.RegisterRoute("configureconnectionpage", typeof(ConfigureConnectionPage));
        }
    }
}
