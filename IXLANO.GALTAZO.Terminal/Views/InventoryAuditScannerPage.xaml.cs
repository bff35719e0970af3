/*
 * A Xamarin.Forms page for scanning barcodes into an inventory audit transaction, backed by its
 * own view model. When the page appears it passes the transaction ID from the "transactionid"
 * query to the view model and joins the transaction. On Android it then enables the CipherLab or
 * the generic scanner service and subscribes to scan events, and it reverses both when the page
 * disappears. Each scan goes through the barcode entry's Completed event, which runs the view
 * model's buffer command. The commit handler checks that the transaction is open and that the user
 * is the responsible person, asks for confirmation, then commits.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;
using IXLANO.GALTAZO.Terminal.Interfaces;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(TerminalTransactionID), "transactionid")]
    public partial class InventoryAuditScannerPage : ContentPage
    {
        /// <summary>
        /// Blocks a second run of ShowCommitPageDialog while the first is still awaiting, for
        /// example after a double tap on the commit control.
        /// </summary>
        bool isBusy;
        InventoryAuditScannerViewModel m_ViewModel;
        public int TerminalTransactionID { get; set; }
        public Entry BarcodeEntry => barcodeEntry;

        public InventoryAuditScannerPage()
        {
            InitializeComponent();

            m_ViewModel = new InventoryAuditScannerViewModel();

            BindingContext = m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The query property is copied here rather than in the constructor, and before
            // JoinTransaction runs, so the view model has the ID when it joins.
            m_ViewModel.TerminalTransactionID = TerminalTransactionID;
            m_ViewModel.JoinTransaction();

            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    var scanner = DependencyService.Get<ICipherLabService>();
                    scanner.Enable();
                    // This subscription is paired with the removal in OnDisappearing, so each
                    // visit to the page leaves only one handler attached.
                    scanner.OnScanDataCollected += ScannedDataCollected;
                }
                else
                {
                    var scanner = DependencyService.Get<IScanner>();
                    scanner.Enable();
                    scanner.OnScanDataCollected += ScannedDataCollected;

                    // Only the non-CipherLab scanner gets this configuration, which turns off the
                    // UPC-E0 and UPC-E1 symbologies.
                    var config = new ZebraScannerConfig();
                    config.IsUPCE0 = false;
                    config.IsUPCE1 = false;
                    scanner.SetConfig(config);
                }
            }

            // Set only after the scanner is set up, and cleared again in OnDisappearing.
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
                    if (scanner != null)
                    {
                        scanner.Disable();
                        // Removing the same handler stops a later visit from handling each scan
                        // twice.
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

        // Capture the scanned data and pass it on to the view model
        private void ScannedDataCollected(object sender, StatusEventArgs a_status)
        {
            // Scanners deliver on their own thread; the page's controls and the view model are
            // touched on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Resetting to empty first means the property still changes when a scan repeats
                // the previous barcode.
                m_ViewModel.ScannedBarcode = string.Empty;

                var barcode = new Barcode(a_status.Data, a_status.BarcodeType);
                // Strips carriage returns and line feeds anywhere in the data, so "12345\r\n"
                // becomes "12345".
                barcode.Data = barcode.Data.Replace("\r", string.Empty).Replace("\n", string.Empty);
                m_ViewModel.ScannedBarcode = barcode.Data;
                // Raises the entry's Completed event, the same event as pressing enter after
                // typing, so a scan and a typed code take the same path.
                barcodeEntry.SendCompleted();
            });
        }

        void BarcodeEntry_Completed(object sender, EventArgs e)
        {
            // A blank entry does nothing, so no empty barcode reaches the buffer command.
            if (!string.IsNullOrEmpty(barcodeEntry.Text))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The command runs with no parameter and takes the barcode from the view
                    // model's own state.
                    m_ViewModel.AddBarcodeToBufferCommand.Execute(null);
                });

                barcodeEntry.Unfocus();
            }
        }

        async void ShowCommitPageDialog(object sender, System.EventArgs e)
        {
            if (isBusy)
            {
                return;
            }
            isBusy = true;

            //  Check if transaction still opened
            if (!await m_ViewModel.IsTransactionOpen())
            {
                // The flag is cleared on this early return too; otherwise the commit action would
                // stay blocked.
                isBusy = false;
                return;
            }

            // Prompt for confirmation
            if (!m_ViewModel.IsResponsiblePerson)
            {
                await DisplayAlert("Commit", $"Only the responsible person, \n{m_ViewModel.TerminalTransaction.ResponsiblePersonName}, can complete the transaction", "Ok");
            }
            else
            {
                string prompt = "Do you want to complete the transaction?";

                // With an empty buffer, the confirmation warns that no barcodes were scanned.
                if (m_ViewModel.BarcodeBuffer.Count == 0)
                {
                    prompt = "You have not scanned any barcodes! Are you sure you want to complete the transaction?";
                }

                if (await DisplayAlert("Commit", prompt, "Yes", "No"))
                {
                    //  Call view model method 
                    TerminalTransactionCommitResponse response = await m_ViewModel.CommitTerminalTransaction();

                    if (response.IsCommitted)
                    {
                        // Go back after completing the transaction
                        await DisplayAlert("Success", "Transaction completed", "OK");
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                        {
                            // This exact server message means the transaction is no longer active,
                            // so the user is told and the page is popped through the Shell. Any
                            // other non-blank message is shown as it is, and a blank one gets a
                            // generic text.
                            if (response.ErrorMessage == "Invalid terminal transaction status")
                            {
                                await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");
                                await Shell.Current.Navigation.PopAsync();
                            }
                            else
                            {
                                await DisplayAlert("Error", response.ErrorMessage, "OK");
                            }
                        }
                        else
                        {
                            await DisplayAlert("Error", $"Error completing Transaction", "OK");
                        }
                    }
                }
            }

            isBusy = false;
        }

        /// <summary>
        /// Overrides the hardware back button to trigger the page back button command or just pop off the navigation stack.
        /// The return value of this method cancels the calling of the OS’es default back button behavior.
        /// </summary>
        /// <returns>Whether the default back button behavior should be cancelled</returns>
        protected override bool OnBackButtonPressed()
        {
            // The hardware back button runs the same command as the page's BackButton control.
            // Because the method returns true even when CanExecute is false, pressing back then
            // does nothing.
            if (BackButton.Command.CanExecute(BackButton.CommandParameter))
                BackButton.Command.Execute(BackButton.CommandParameter);
            return true;
        }
    }
}
