/*
 * Connects a device barcode scanner to the page's view model while the page is visible. On
 * appearing, and only on Android, it gets the scanner from DependencyService, enables it,
 * subscribes to its data and status events and applies a config with UPC-E0 and UPC-E1 turned off.
 * On disappearing it disables the scanner and removes both handlers. Each scan has its line breaks
 * stripped before it is written to the view model's ScannedBarcode property.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScannerPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and also set as BindingContext, so property changes made
        /// here reach the bound view.
        /// </summary>
        private ScannerViewModel m_ViewModel;

        public ScannerPage()
        {
            InitializeComponent();
            m_ViewModel = new ScannerViewModel();
            BindingContext = m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                var scanner = DependencyService.Get<Terminal.Interfaces.IScanner>();
                scanner.Enable();
                // Handlers are added on every appearance, so OnDisappearing must remove them, or
                // each scan would run the handler once per earlier appearance.
                scanner.OnScanDataCollected += ScannedDataCollected;
                scanner.OnStatusChanged += ScannedStatusChanged;

                var config = new Models.ZebraScannerConfig();
                config.IsUPCE0 = false;
                config.IsUPCE1 = false;
                scanner.SetConfig(config);
            }
        }

        protected override void OnDisappearing()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var scanner = DependencyService.Get<Terminal.Interfaces.IScanner>();
                if (scanner != null)
                {
                    scanner.Disable();
                    scanner.OnScanDataCollected -= ScannedDataCollected;
                    scanner.OnStatusChanged -= ScannedStatusChanged;
                }
            }
            base.OnDisappearing();
        }

        private void ScannedDataCollected(object sender, Models.StatusEventArgs a_status)
        {
            var barcode = new Models.Barcode(a_status.Data, a_status.BarcodeType);  // get received BarCode
            // For example, "1234\r\n" becomes "1234".
            barcode.Data = barcode.Data.Replace("\r", string.Empty).Replace("\n", string.Empty);  // removal of unsupported characters
            m_ViewModel.ScannedBarcode = barcode.Data; // show barcode
        }

        private void ScannedStatusChanged(object sender, string a_message)
        {

        }
    }
}
