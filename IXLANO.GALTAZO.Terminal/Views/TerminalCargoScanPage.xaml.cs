/*
 * Hosts a barcode entry fed either by typing or by a hardware scanner, and hands each code to the
 * view model's scan command. While the page is visible on Android it enables the scanner service
 * and subscribes to its scan event: the CipherLab service when the global state reports that
 * device, otherwise the generic scanner. Leaving the page reverses this and clears the global
 * scanner-page flag. Each scan is cleaned and written to the view model, then completes the entry,
 * so both input paths end in BarcodeEntry_Completed.
 */
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalCargoScanPage : ContentPage
    {
        private bool isBusy = false;

        private TerminalCargoScanViewModel m_ViewModel;

        /// <summary>
        /// Exposes the XAML-named entry control to code outside the page.
        /// </summary>
        public Entry BarcodeEntry => barcodeEntry;

        public TerminalCargoScanPage()
        {
            InitializeComponent();

            m_ViewModel = new TerminalCargoScanViewModel();
            BindingContext = m_ViewModel;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    var scanner = DependencyService.Get<ICipherLabService>();
                    scanner.Enable();
                    // Each appearance adds one subscription and OnDisappearing removes it, so the
                    // two must stay paired or one scan would run the handler several times.
                    scanner.OnScanDataCollected += ScannedDataCollected;
                }
                else
                {
                    var scanner = DependencyService.Get<IScanner>();
                    scanner.Enable();
                    scanner.OnScanDataCollected += ScannedDataCollected;
                    // Turns off the UPC-E0 and UPC-E1 symbologies for the non-CipherLab scanner.
                    scanner.SetConfig(new ZebraScannerConfig() { IsUPCE0 = false, IsUPCE1 = false });
                }
            }
            // Clears the loading state each time the page is shown again.
            m_ViewModel.IsLoading = false;
            App.GlobalState.IsScannerPageActive = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    var scanner = DependencyService.Get<ICipherLabService>();
                    // Teardown skips the service when it cannot be resolved.
                    if (scanner != null)
                    {
                        scanner.Disable();
                        scanner.OnScanDataCollected -= ScannedDataCollected;
                    }
                }
                else
                {
                    var scanner = DependencyService.Get<IScanner>();
                    if (scanner != null)
                    {
                        scanner.Disable();
                        scanner.OnScanDataCollected -= ScannedDataCollected;
                    }
                }
            }
            App.GlobalState.IsScannerPageActive = false;
        }

        private void ScannedDataCollected(object sender, StatusEventArgs a_status)
        {
            // Scanners deliver on their own thread; the page's controls and the view model are
            // touched on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Clearing first means the value still changes when the same barcode is scanned
                // twice in a row.
                m_ViewModel.ScannedBarcode = string.Empty;

                Barcode barcode = new Barcode(a_status.Data, a_status.BarcodeType);
                // Scanners may append line breaks, so "ABC123\r\n" becomes "ABC123".
                barcode.Data = barcode.Data.Replace("\r", string.Empty).Replace("\n", string.Empty);
            
                m_ViewModel.ScannedBarcode = barcode.Data;

                // Raises the entry's Completed event, so a scan takes the same path as pressing
                // Return after typing.
                barcodeEntry.SendCompleted();
            });
        }      

        private void BarcodeEntry_Completed(object sender, System.EventArgs e)
        {
            // An empty entry runs no command.
            if (!string.IsNullOrEmpty(barcodeEntry.Text))
            {
                // The command is queued on the main thread rather than run inline.
                Device.BeginInvokeOnMainThread(() =>
                {
                    m_ViewModel.ScanBarcodeCommand.Execute(null);
                });

                barcodeEntry.Unfocus();
            }
        }
    }
}
