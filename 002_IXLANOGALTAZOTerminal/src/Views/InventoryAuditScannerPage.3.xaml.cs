using IXLANO.GALTAZO.Shipper.Globals.DataObjects.BLL;
using IXLANO.GALTAZO.Shipper.Globals.DataObjects.BLL.Classes;
using IXLANO.GALTAZO.Shipper.Globals.Helpers;
using IXLANO.GALTAZO.Shipper.Globals.ReportingX.Shared;
using IXLANO.GALTAZO.Terminal.ViewModels;
using IXLANO.GALTAZO.Terminal.Views;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(TerminalTransactionID), "transactionid")]
    public partial class InventoryAuditScannerPage : ContentPage
    {
        /// <summary>
        /// Shell sets TerminalTransactionID from the "transactionid" query parameter after
        /// construction, so the constructor cannot use it.
        /// </summary>
        public InventoryAuditScannerPage()
        {
            // Loads the XAML; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
