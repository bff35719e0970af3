/*
 * Lets a terminal user scan or type barcodes into a transaction buffer and then transfer the cargo
 * to a storage zone picked from a list. On appearing, on Android it enables either the CipherLab
 * scanner or the generic IScanner and subscribes to its scans, then loads the zones and starts a
 * new transaction. OnDisappearing undoes the scanner subscription. Each scan is cleaned on the
 * main thread and raised through the entry's Completed event, so it takes the same path as typed
 * input. Confirming a picked zone commits the transaction and returns to the root page on success.
 */
using System;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Shipper.Globals.Models;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalTransferZonePage : ContentPage
    {
        /// <summary>
        /// Guards the zone-picker handler against re-entry while its confirmation and commit
        /// dialogs are awaited.
        /// </summary>
        private bool isBusy = false;
        private TerminalTransferZoneViewModel m_ViewModel;
        public Entry BarcodeEntry { get { return barcodeEntry; } }

        public TerminalTransferZonePage()
        {
            InitializeComponent();
            m_ViewModel = new TerminalTransferZoneViewModel();
            BindingContext = m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    var cipherLabScanner = DependencyService.Get<ICipherLabService>();
                    cipherLabScanner.Enable();
                    // This subscription must be removed in OnDisappearing, or later visits would
                    // deliver each scan to the handler more than once.
                    cipherLabScanner.OnScanDataCollected += ScannedDataCollected;
                }
                else
                {
                    IScanner scanner = DependencyService.Get<IScanner>();
                    scanner.Enable();
                    scanner.OnScanDataCollected += ScannedDataCollected;

                    // On the non-CipherLab path the scanner is configured with UPC-E0 and UPC-E1
                    // turned off.
                    ZebraScannerConfig config = new ZebraScannerConfig();
                    config.IsUPCE0 = false;
                    config.IsUPCE1 = false;
                    scanner.SetConfig(config);
                }
            }

            m_ViewModel.LoadTerminalStorageZones();
            m_ViewModel.CreateNewTransaction();

            // Picking a zone asks for confirmation and then commits the transaction.
            StorageZonePicker.SelectedIndexChanged += async (sender, e) =>
            {
                if (isBusy) return;
                isBusy = true;

                if (await DisplayAlert("Confirm", $"Transfer cargo to {m_ViewModel.TerminalStorageZoneList[StorageZonePicker.SelectedIndex].Name}", "Yes", "No"))
                {
                    TerminalTransactionCommitResponse commitResponse = await m_ViewModel.CommitTerminalTransaction(0);
                    if (commitResponse.IsCommitted)
                    {
                        await DisplayAlert("Success", "Transaction completed", "OK");
                        await Navigation.PopToRootAsync();
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(commitResponse.ErrorMessage))
                            await DisplayAlert("Error", commitResponse.ErrorMessage, "OK");
                        else
                            await DisplayAlert("Error", "Error completing Transaction", "OK");
                    }
                }
                // Resetting to -1 raises SelectedIndexChanged again; isBusy is still true at that
                // point, so that second call returns before it indexes the zone list with -1.
                // isBusy must therefore be cleared only after this line.
                StorageZonePicker.SelectedIndex = -1;
                isBusy = false;
            };

            // Shared flag, cleared in OnDisappearing, telling other code that a scanning page is
            // showing.
            App.GlobalState.IsScannerPageActive = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    var cipherLabScanner = DependencyService.Get<ICipherLabService>();
                    if (cipherLabScanner != null)
                    {
                        cipherLabScanner.Disable();
                        cipherLabScanner.OnScanDataCollected -= ScannedDataCollected;
                    }
                }
                else
                {
                    IScanner scanner = DependencyService.Get<IScanner>();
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
                m_ViewModel.ScannedBarcode = string.Empty;
                var barcode = new Barcode(a_status.Data, a_status.BarcodeType);
                // Carriage returns and line feeds are removed, so the view model receives only the
                // barcode text.
                barcode.Data = barcode.Data.Replace("\r", string.Empty).Replace("\n", string.Empty);
                m_ViewModel.ScannedBarcode = barcode.Data;
                // Raises the entry's Completed event, which sends the scanned value down the same
                // path as a typed entry.
                barcodeEntry.SendCompleted();
                StorageZonePicker.Unfocus();
            });
        }

        private void BarcodeEntry_Completed(object sender, EventArgs e)
        {
            // An empty entry is ignored, so nothing is added to the buffer.
            if (!String.IsNullOrEmpty(barcodeEntry.Text))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    m_ViewModel.AddBarcodeToBufferCommand.Execute(null);
                });
                barcodeEntry.Unfocus();
            }
        }

        private void ShowCommitPageDialog(object sender, EventArgs e)
        {
            // Focusing the picker opens its zone list, and choosing a zone starts the commit.
            StorageZonePicker.Focus();
        }

        protected override bool OnBackButtonPressed()
        {
            if (BackButton.Command.CanExecute(BackButton.CommandParameter))
                BackButton.Command.Execute(BackButton.CommandParameter);
            // Returning true suppresses the default back navigation, so only the back button's
            // command decides what happens.
            return true;
        }
    }

}
