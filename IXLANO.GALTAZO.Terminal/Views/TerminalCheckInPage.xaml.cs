/*
 * Runs a terminal check-in or check-out transaction from a Xamarin.Forms page fed by hardware
 * barcode scans. On appearing it reads the Shell query values and configures the view model. On
 * Android it also enables a scanner, adds its toolbar items once, and joins or creates a
 * transaction. Scans go into the barcode entry, or are read as storage zone codes while a zone
 * transfer tap has put the page into zone-select mode. A shared isBusy flag keeps the picker
 * handler, zone scans and the commit dialog from overlapping.
 */
using System;
using System.Linq;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [QueryProperty(nameof(OrderId), "orderid")]
    [QueryProperty(nameof(TransactionCategory), "category")]
    [QueryProperty(nameof(IsGenerateDepartureShippingOrderCommitMode), "commitmode")]
    [QueryProperty(nameof(TransactionID), "transactionid")]
    [QueryProperty(nameof(ResourceID), "resourceid")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalCheckInPage : ContentPage
    {
        /// <summary>
        /// Set before each awaited dialog and cleared afterwards, so a picker change, zone scan or
        /// commit tap arriving while one is pending returns at once.
        /// </summary>
        bool isBusy;

        /// <summary>
        /// Set true by ZoneTransferButton_Clicked and cleared when the picker loses focus; while
        /// true, scans are treated as storage zone codes instead of cargo barcodes.
        /// </summary>
        bool isZoneSelectMode;
        /// <summary>
        /// Scan log whose target zone is changed, taken from the tapped row's gesture recognizer
        /// parameter.
        /// </summary>
        int SelectedScanLogID;

        /// <summary>
        /// These values are filled from the query keys named in the QueryProperty attributes and
        /// read in OnAppearing.
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// A positive value joins that transaction; zero creates a new one.
        /// </summary>
        public int TransactionID { get; set; }
        /// <summary>
        /// Copied to the view model only when positive, so zero leaves its allocation unchanged.
        /// </summary>
        public int ResourceID { get; set; }
        /// <summary>
        /// Must be the exact name of a TerminalTransactionCategory member, because Enum.Parse
        /// throws on null or unknown text.
        /// </summary>
        public string TransactionCategory { get; set; }
        /// <summary>
        /// When true, a successful commit navigates to driver search instead of returning to the
        /// root page.
        /// </summary>
        public bool IsGenerateDepartureShippingOrderCommitMode { get; set; }

        public Entry BarcodeEntry
        {
            get
            {
                return barcodeEntry;
            }
        }

        /// <summary>
        /// Created once in the constructor and kept as the BindingContext for every appearance of
        /// the page.
        /// </summary>
        TerminalCheckInViewModel m_ViewModel;

        public TerminalCheckInPage()
        {
            this.InitializeComponent();

            m_ViewModel = new TerminalCheckInViewModel();
            this.BindingContext = m_ViewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            // Hardware scanning is set up only on Android. CipherLab devices use their own
            // service, and all other devices use IScanner.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    ICipherLabService scanner = DependencyService.Get<ICipherLabService>();
                    scanner.Enable();
                    scanner.OnScanDataCollected += ScannedDataCollected;
                } 
                else
                {
                    IScanner scanner = DependencyService.Get<IScanner>();
                    scanner.Enable();
                    scanner.OnScanDataCollected += ScannedDataCollected;

                    // Turns off the UPC-E0 and UPC-E1 symbologies on the IScanner device.
                    var config = new ZebraScannerConfig
                    {
                        IsUPCE0 = false,
                        IsUPCE1 = false
                    };

                    scanner.SetConfig(config);
                }
            }

            if (ResourceID > 0)
            {
                m_ViewModel.ResourceAllocationID = ResourceID;
            }

            m_ViewModel.OrderID = OrderId;
            // For example, "TerminalEntry" becomes TerminalTransactionCategory.TerminalEntry,
            // which selects the Check In text and the new cargo button below.
            m_ViewModel.TransactionCategory = (TerminalTransactionCategory)Enum.Parse(typeof(TerminalTransactionCategory), TransactionCategory);
            var iconFont = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>;

            //Setup depending on TransactionCategory
            //Check In
            if (m_ViewModel.TransactionCategory == TerminalTransactionCategory.TerminalEntry)
            {
                m_ViewModel.CommitButtonText = "Check In";
                m_ViewModel.IsNewCargoButtonVisible = true;
            }
            //Checkout
            else if (m_ViewModel.TransactionCategory == TerminalTransactionCategory.TerminalDeparture)
            {
                m_ViewModel.CommitButtonText = "Check Out";
            }

            // The count check stops the toolbar items from being added again each time the page
            // reappears.
            if(ToolbarItems.Count == 0)
            {
                //Create cargo
                if (m_ViewModel.TransactionCategory == TerminalTransactionCategory.TerminalEntry)
                {
                    var createNewCargoToolbarItem = new ToolbarItem
                    {
                        IconImageSource = new FontImageSource()
                        {
                            FontFamily = iconFont,
                            Glyph = "\uf067",
                            Size = 20,
                        },
                        Command = m_ViewModel.NavigateToCreateCargoCommand
                    };

                    ToolbarItems.Add(createNewCargoToolbarItem);
                }

                //Shipment Details
                var shipmentDetailsToolbarItem = new ToolbarItem
                {
                    IconImageSource = new FontImageSource()
                    {
                        FontFamily = iconFont,
                        Glyph = "\uf00b",
                        Size = 20,
                    },
                    Command = m_ViewModel.NavigateToShipmentDetailsCommand
                };

                ToolbarItems.Add(shipmentDetailsToolbarItem);
            }

            if (IsGenerateDepartureShippingOrderCommitMode == true)
            {
                m_ViewModel.TransactionCommitMode = TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder;
            }

            //Existing Transaction
            if (TransactionID > 0)
            {
                // Either call loads the transaction state the rest of the page works on, so it
                // runs after the category and commit mode are set.
                await m_ViewModel.JoinNewTransaction(TransactionID);
            }
            else //New Transaction
            {
                await m_ViewModel.CreateNewTransaction();
            }

            //Zone Changer
            StorageZonePicker.SelectedIndexChanged += async (sender, e) =>
            {
                // Resetting SelectedIndex to -1 below raises this event again while isBusy is
                // still true, so that nested call returns here.
                if (isBusy) return;

                isBusy = true;
                // The zone name shown comes from TerminalStorageZoneList at the picker's selected
                // index.
                if (await DisplayAlert("Confirm", $"Change cargo target zone to {m_ViewModel.TerminalStorageZoneList[StorageZonePicker.SelectedIndex].Name}", "Yes", "No"))
                {
                    await m_ViewModel.SetScanLogTargetZone(SelectedScanLogID);
                }
                // Clearing the selection lets the same zone be picked again for another scan log.
                StorageZonePicker.SelectedIndex = -1;
                isBusy = false;
            };
            // Leaving the picker ends zone-select mode, so later scans go back to the barcode
            // entry.
            StorageZonePicker.Unfocused += StorageZonePicker_Unfocused;

            // Set while this page can receive scans, and cleared again in OnDisappearing.
            App.GlobalState.IsScannerPageActive = true;

        }

        private void StorageZonePicker_Unfocused(object sender, FocusEventArgs e)
        {
            isZoneSelectMode = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                if (App.GlobalState.IsCipherLabDevice())
                {
                    ICipherLabService scanner = DependencyService.Get<ICipherLabService>();
                    // The service is null-checked here before being disabled and unsubscribed, so
                    // disappearing does not throw if it was not found.
                    if (scanner != null)
                    {
                        scanner.Disable();
                        scanner.OnScanDataCollected -= ScannedDataCollected;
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

        void ScannedDataCollected(object sender, StatusEventArgs a_status)
        {
            // Scanners deliver on their own thread; the page's controls and the view model are
            // touched on the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (isZoneSelectMode)
                {
                    // Carriage returns and line feeds are removed, so "ABC\r\n" becomes "ABC"
                    // before parsing.
                    var barcode = new Barcode(a_status.Data, a_status.BarcodeType);
                    barcode.Data = barcode.Data.Replace("\r", string.Empty).Replace("\n", string.Empty);
                    var scannedBarcode = barcode.Data;
                    // The busy check comes after cleanup, and a scan that arrives while a dialog
                    // is open is dropped.
                    if (isBusy) return;

                    isBusy = true;
                    // The code must be the zone prefix followed by an integer, for example prefix
                    // + "12" gives ID 12. The prefix alone, or prefix + "1x", fails TryParse and
                    // shows the identify message.
                    if (scannedBarcode.StartsWith(TerminalStorageZone.ZoneIdentifierPrefix) && int.TryParse(scannedBarcode.Substring(TerminalStorageZone.ZoneIdentifierPrefix.Length), out int storageZoneID))
                    {
                        // Matches by ID only among zones already loaded into the view model.
                        var SelectedZone = m_ViewModel.TerminalStorageZoneList.FirstOrDefault(x => x.ID == storageZoneID);
                        if (SelectedZone != null)
                        {
                            if (await DisplayAlert("Confirm", $"Change cargo target zone to {SelectedZone.Name}", "Yes", "No"))
                            {
                                m_ViewModel.SelectedStorageZone = SelectedZone;
                                await m_ViewModel.SetScanLogTargetZone(SelectedScanLogID);
                                // Unfocusing fires the Unfocused handler, which ends zone-select
                                // mode. The -1 reset is ignored by the picker handler because
                                // isBusy is still true.
                                StorageZonePicker.Unfocus();
                                StorageZonePicker.SelectedIndex = -1;
                            }
                        }
                        else
                        {
                            DependencyService.Get<IMessageService>().LongAlert($"Unknown Storage Zone");
                        }
                    }
                    else
                    {
                        DependencyService.Get<IMessageService>().LongAlert($"Couldn't Identify Storage Zone From Barcode");
                    }
                    // If the zone is unknown or the user declines, the picker stays focused, so
                    // the page stays in zone-select mode for another scan.
                    isBusy = false;
                }
                else
                {
                    // Emptying the value before assigning means two identical scans in a row still
                    // pass through a change from empty.
                    m_ViewModel.ScannedBarcode = string.Empty;
                    var barcode = new Barcode(a_status.Data, a_status.BarcodeType);
                    barcode.Data = barcode.Data.Replace("\r", string.Empty).Replace("\n", string.Empty);
                    m_ViewModel.ScannedBarcode = barcode.Data;
                    // SendCompleted raises the entry's Completed event, as pressing return would,
                    // so scanned codes take the same path as typed ones.
                    barcodeEntry.SendCompleted();
                }
            });
        }

        /// <summary>
        /// Empty text is ignored. Otherwise the buffer command is queued on the main thread and the
        /// entry gives up focus.
        /// </summary>
        void BarcodeEntry_Completed(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(barcodeEntry.Text) == false)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    m_ViewModel.AddBarcodeToBufferCommand.Execute(null);
                });
                barcodeEntry.Unfocus();
            }
        }

        /// <summary>
        /// Before confirming, it checks that the transaction is still open and that the current
        /// user is its responsible person.
        /// </summary>
        async void ShowCommitPageDialog(object sender, EventArgs e)
        {
            if (isBusy) return;

            isBusy = true;

            // A closed transaction ends the attempt quietly after releasing the busy flag.
            if (!await m_ViewModel.IsTransactionOpen())
            {
                isBusy = false;
                return;
            }

            if (m_ViewModel.IsResponsiblePerson)
            {
                // The warning text is the default, and it is replaced only when every package and
                // shipment is matched.
                var displayMessage = "You have not matched all the packages and shipments!\nAre you sure you want to complete the transaction?";
                if (m_ViewModel.IsAllPackagesAndShipmentsMatched())
                {
                    displayMessage = "Do you want to complete the transaction?";
                }
                if (await DisplayAlert("Commit", displayMessage, "Yes", "No"))
                {
                    var result = await m_ViewModel.CommitTerminalTransaction();
                    if (result.IsCommitted)
                    {
                        await DisplayAlert("Success", "Transaction completed", "OK");

                        // The branch uses the commit mode on the transaction itself, not the
                        // page's query value.
                        if (m_ViewModel.TerminalTransaction.TerminalTransactionCommitMode == TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder)
                        {
                            await m_ViewModel.NavigateToDriverSearch();
                        }
                        else
                        {
                            await Navigation.PopToRootAsync();
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
                        {
                            // This exact message means the transaction was closed elsewhere, so
                            // the user is told and one page is popped through Shell.
                            if (result.ErrorMessage == "Invalid terminal transaction status")
                            {
                                await Application.Current.MainPage.DisplayAlert("Error", $"Transaction no longer active!", "OK");
                                await Shell.Current.Navigation.PopAsync();
                            }
                            else
                            {
                                await DisplayAlert("Error", result.ErrorMessage, "OK");
                            }
                        }
                        else
                        {
                            await DisplayAlert("Error", "Error completing Transaction", "OK");
                        }
                    }                        
                }
            }
            else
            {
                // Other users are only told who may commit, and nothing is changed.
                await DisplayAlert("Commit", $"Only the responsible person, \n{m_ViewModel.TerminalTransaction.ResponsiblePersonName}, can commit the transaction", "Ok");
            }

            isBusy = false;
        }

        /// <summary>
        /// Hardware back runs the page's BackButton command when it can execute. Returning true
        /// blocks the default pop, so the page leaves only if that command navigates.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (this.BackButton.Command.CanExecute(this.BackButton.CommandParameter))
                this.BackButton.Command.Execute(this.BackButton.CommandParameter);

            return true;
        }

        /// <summary>
        /// The sender must be a Grid whose first gesture recognizer carries a boxed int parameter,
        /// otherwise the casts throw. Focusing the picker opens it for selection in zone-select
        /// mode.
        /// </summary>
        void ZoneTransferButton_Clicked(object sender, System.EventArgs e)
        {
            var grid = (Grid)sender;
            SelectedScanLogID = (int)((TapGestureRecognizer)grid.GestureRecognizers[0]).CommandParameter;
            isZoneSelectMode = true;
            StorageZonePicker.Focus();
        }
    }
}
