/*
 * Drives a terminal screen that moves scanned cargo into a storage zone as one server-side
 * transfer transaction. A transaction is created through DataStore. Each scanned barcode is then
 * sent to the server, and the scan log the server returns is mirrored into BarcodeBuffer for the
 * view. Scanning a barcode that starts with the storage zone prefix commits the transaction to
 * that zone and returns to the root page, while going back deletes the transaction. IsBusy keeps
 * the add-barcode and go-back commands from overlapping, and IsRefreshing does the same for
 * refresh. BufferInfo and BufferCommandsEnabled are recomputed from TerminalTransaction.ScanLog,
 * so UpdateBufferInfo must run whenever the transaction is replaced.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Views;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{

    public class TerminalTransferZoneViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled by the scanner or by manual entry; ExecuteAddBarcodeToBufferCommand reads it and
        /// sets it back to empty when it finishes, whether or not the barcode was accepted.
        /// </summary>
        string m_ScannedBarcode;
        public string ScannedBarcode
        {
            get => m_ScannedBarcode;
            set => SetProperty(ref m_ScannedBarcode, value);
        }

        bool m_isRefreshing;
        public bool IsRefreshing
        {
            get => m_isRefreshing;
            set => SetProperty(ref m_isRefreshing, value);
        }


        /// <summary>
        /// Never appended to directly: after each server round trip it is cleared and refilled from
        /// TerminalTransaction.ScanLog, so its contents and order follow the server's scan log.
        /// </summary>
        public ObservableCollection<TerminalTransactionScanLogEntry> BarcodeBuffer { get; }
        public ObservableCollection<TerminalStorageZone> TerminalStorageZoneList { get; }
        
        TerminalStorageZone m_SelectedStorageZone;
        public TerminalStorageZone SelectedStorageZone
        {
            get => m_SelectedStorageZone;
            // Null assignments are ignored, so once a zone is chosen the selection cannot be
            // cleared through this property. CommitTerminalTransaction falls back to this zone
            // when no zone ID is passed.
            set
            {
                if (m_SelectedStorageZone != value)
                {
                    if (value != null)
                    {
                        SetProperty(ref m_SelectedStorageZone, value);
                    }
                }
            }
        }


        // Read only property to derive the number of 
        // scan log entries in the BarcodeBuffer
        public int BarcodeCount
        {
            get { return BarcodeBuffer.Count(); }
        }

        string m_BufferInfo;
        public string BufferInfo
        {
            get { return m_BufferInfo; }
            set { SetProperty(ref m_BufferInfo, value); }
        }


        bool m_BufferCommandsEnabled;
        public bool BufferCommandsEnabled
        {
            get { return m_BufferCommandsEnabled; }
            set { SetProperty(ref m_BufferCommandsEnabled, value); }
        }

        bool m_IsSimulationCommandsVisible;
        public bool IsSimulationCommandsVisible
        {
            get { return m_IsSimulationCommandsVisible; }
            set { SetProperty(ref m_IsSimulationCommandsVisible, value); }
        }


        // Shortcut to App.GlobalState.IsManualEntry
        // Chnges to this property will be updated in the GlbalState
        public bool IsManualEntry
        {
            // Backed by App.GlobalState, so the value is shared with anything else reading that
            // state; the change notification is raised only on this view model.
            get => App.GlobalState.IsManualEntry;
            set
            {
                App.GlobalState.IsManualEntry = value;
                OnPropertyChanged();
            }
        }

        string m_ModeInfo;
        public string ModeInfo
        {
            get => m_ModeInfo;
            set => SetProperty(ref m_ModeInfo, value);
        }


        string m_ErrorMessage;
        /// <summary>
        /// Shows an Errror message.
        /// <para> The message will be cleared after 6 seconds</para>
        /// </summary>
        public string ErrorMessage
        {
            get => m_ErrorMessage;
            set
            {
                SetProperty(ref m_ErrorMessage, value);
                OnPropertyChanged(nameof(IsErrorMessageVisible));
                // Start a timer for 6 seconds. At the end clear the messages so they won't be on screen for the entire duration
                // of the transaction
                if (!string.IsNullOrEmpty(value))
                {
                    // The callback returns false in every path, so each timer fires once. Example:
                    // message A is set at 0 s and message B at 4 s; A's timer at 6 s finds B and
                    // leaves it, and B's own timer clears it at 10 s.
                    Device.StartTimer(TimeSpan.FromSeconds(6), () =>
                    {
                        // Only the message this timer was started for is cleared; a newer message keeps
                        // its own full time.
                        if (!ReferenceEquals(m_ErrorMessage, value))
                            return false;
                        // Writes the backing field through SetProperty rather than through this
                        // property, so clearing does not start another timer.
                        SetProperty(ref m_ErrorMessage, string.Empty);
                        OnPropertyChanged(nameof(IsErrorMessageVisible));
                        return false;
                    });

                }

            }
        }


        TerminalTransaction m_TerminalTransaction;
        public TerminalTransaction TerminalTransaction
        {
            get => m_TerminalTransaction;
            set => SetProperty(ref m_TerminalTransaction, value);
        }

        // short cut to indicate if the error message panel
        // should be visible or not
        public bool IsErrorMessageVisible
        {
            // A whitespace-only message counts as hidden, even though the timer starts for any
            // non-empty value.
            get => !string.IsNullOrWhiteSpace(ErrorMessage);
        }

        public ICommand RefreshOrdersCommand { get; }
        public ICommand AddBarcodeToBufferCommand { get; }
        public ICommand ClearBarcodeBufferCommand { get; }
        public ICommand SimulateScanCommand { get; }
        public ICommand RemoveLastBarcodeCommand { get; }
        public ICommand GoBackCommand { get; }
        public Command<TerminalTransactionScanLogEntry> RemoveScanLogEntryCommand { get; }

        /// <summary>
        /// Used only by the simulation command to make scan values after the first two.
        /// </summary>
        Random random = new Random();


        public TerminalTransferZoneViewModel()
        {
            //transaction initialization
            m_TerminalTransaction = new TerminalTransaction();

            m_ScannedBarcode = string.Empty;
            BarcodeBuffer = new ObservableCollection<TerminalTransactionScanLogEntry>();
            TerminalStorageZoneList = new ObservableCollection<TerminalStorageZone>();

            m_IsSimulationCommandsVisible = false;

            // Commands
            RefreshOrdersCommand = new Command(async () => await ExecuteRefreshOrdersCommand());
            AddBarcodeToBufferCommand = new Command(async () => await ExecuteAddBarcodeToBufferCommand());
            ClearBarcodeBufferCommand = new Command(async () => await ExecuteClearBarcodeBufferCommand());
            RemoveLastBarcodeCommand = new Command(async () => await ExecuteRemoveLastBarcodeCommand());
            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            RemoveScanLogEntryCommand = new Command<TerminalTransactionScanLogEntry>(async (param) => await ExecuteRemoveScanLogEntryCommand(param));

            SimulateScanCommand = new Command(async () => await ExecuteSimulateScanCommand());

            Title = "Transaction";

            // Setting an empty message raises the change notifications but starts no clearing
            // timer.
            ClearErrorMessage();

        }


        /// <summary>
        /// Creates a new cargo transfer transaction if none exists yet
        /// </summary>
        public async void CreateNewTransaction()
        {
           // First check the ID of the current transaction for validity.
            if (m_TerminalTransaction.ID == 0) 
            {
                // The terminal comes from global state; the responsible person and shipping order
                // are sent as 0.
                TerminalTransactionCreateRequest transCreateRequest = new TerminalTransactionCreateRequest()
                {
                    TerminalID = App.GlobalState.CurrentTerminalID,
                    TerminalTransactionCategory = TerminalTransactionCategory.TerminalZoneTransfer,
                    ResponsiblePersonID = 0,
                    Description = "Created in Terminal Application",
                    ShippingOrderID = 0
                };

                // Being async void, callers cannot await this call or catch its exceptions.
                TerminalTransaction CreatedTransaction = await DataStore.CreateTerminalTransactionAsync(transCreateRequest);
                // The null-conditional makes a null reply compare false, so a failed create leaves
                // the held transaction, Title and buffer info unchanged.
                if (CreatedTransaction?.ID > 0)
                {
                    TerminalTransaction = CreatedTransaction;
                    Title = string.Format("Transaction {0}", TerminalTransaction.ID);
                    UpdateBufferInfo();
                    UpdateModeInfo();
                }

            }


        }



        public async Task UpdateTransaction()
        {
            // The buffer is emptied before the fetch; if the reply is null or has ID 0, the buffer
            // stays empty and TerminalTransaction keeps its previous value.
            BarcodeBuffer.Clear();
            // Exceptions from the fetch are not caught here; RefreshOrdersCommand catches them,
            // while the scan log removal path does not.
            TerminalTransaction TransactionResponse = await DataStore.GetTerminalTransactionAsync(TerminalTransaction.ID);
            if (TransactionResponse?.ID > 0)
            {
                TerminalTransaction = TransactionResponse;

                foreach (TerminalTransactionScanLogEntry logEntry in TerminalTransaction.ScanLog)
                {
                    BarcodeBuffer.Add(logEntry);
                }
                UpdateBufferInfo();
                UpdateModeInfo();
            }
        }





        /// <summary>
        /// Takes the currently set barcode in <see cref="TerminalTransferZoneViewModel.ScannedBarcode" />, checks it on the server and adds it to the buffer.
        /// <para>A storage zone barcode commits the transaction to that storage zone instead.</para>
        /// </summary>
        /// <returns></returns>
        async Task ExecuteAddBarcodeToBufferCommand()
        {

            // A scan arriving while another is being processed is dropped, not queued; the running
            // call clears ScannedBarcode when it ends.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            ClearErrorMessage();


            if (!string.IsNullOrEmpty(ScannedBarcode))
            {
                // A zone barcode is the prefix followed by the zone ID, e.g. the prefix then "17"
                // selects zone 17. A rest that does not parse as an int makes the scan do nothing
                // beyond being cleared.
                if (ScannedBarcode.StartsWith(TerminalStorageZone.ZoneIdentifierPrefix))
                {
                    // The user can scan a storage zone barcode. This barcode has encoded the storage zone ID.
                    // Just do the whole transaction at this point and transfer the cargo into this storage zone.

                    if (BarcodeBuffer.Count() > 0)
                    {
                        if (int.TryParse(ScannedBarcode.Substring(TerminalStorageZone.ZoneIdentifierPrefix.Length), out int storageZoneID))
                        {
                            // The zone ID parsed from the barcode is passed as a positive value,
                            // so SelectedStorageZone is not used on this path.
                            TerminalTransactionCommitResponse response = await CommitTerminalTransaction(storageZoneID);

                            if (response.IsCommitted)
                            {
                                // The name comes from the locally loaded zone list and falls back
                                // to empty when LoadTerminalStorageZones did not supply that zone.
                                var storageZoneName = TerminalStorageZoneList.FirstOrDefault(x => x.ID == storageZoneID)?.Name ?? "";
                                await Application.Current.MainPage.DisplayAlert(
                                                            "Success",
                                                            "Transaction completed! Transfered cargo to zone: " + storageZoneName,
                                                            "OK");
                                // Commit success leaves the screen entirely; IsBusy is still reset
                                // at the end of the method.
                                await Shell.Current.Navigation.PopToRootAsync();
                            }
                            else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                            {
                                await Application.Current.MainPage.DisplayAlert(
                                           "Error",
                                           response.ErrorMessage,
                                           "OK");
                            }
                            else
                            {
                                await Application.Current.MainPage.DisplayAlert(
                                           "Error",
                                           "Error completing Transaction",
                                           "OK");
                            }
                        }
                    }
                    else
                    {
                        Vibrate();
                        // A zone barcode is only accepted once at least one barcode has been
                        // scanned into the transaction.
                        await Application.Current.MainPage.DisplayAlert(
                                                   "Error",
                                                   $"Scanning zone identifier not supported in current context!",
                                                   "OK");
                    }

                }
                else
                {
                    // Find the barcode on the server
                    // check against the buffer if valid and if so, return shipping Order Barcode information
                    TerminalTransactionProcessBarcodeRequest transProcessBarCodeRequest = new TerminalTransactionProcessBarcodeRequest()
                    {
                        TerminalTransactionID = TerminalTransaction.ID,
                        Barcode = ScannedBarcode
                    };



                    try
                    {
                        TerminalTransactionProcessBarcodeResponse transProcessBarcodeResponse = await DataStore.PostTerminalTransactionProcessBarcodeAsync(transProcessBarCodeRequest);
                        // The scan is accepted only when both the returned transaction and the new
                        // scan log entry have positive IDs; otherwise the server's ResponseMessage
                        // becomes the error text.
                        if (transProcessBarcodeResponse?.TerminalTransaction.ID > 0 && transProcessBarcodeResponse.TerminalTransactionScanLogEntry.ID > 0)
                        {
                            //Update local terminal transaction model.

                            m_TerminalTransaction = transProcessBarcodeResponse.TerminalTransaction;
                            BarcodeBuffer.Clear();

                            if (string.IsNullOrEmpty(transProcessBarcodeResponse.ResponseMessage) == false)
                            {
                                // An accepted scan can still carry a server message, which is
                                // shown as a long alert through the platform message service
                                // together with a vibration.
                                DependencyService.Get<IMessageService>().LongAlert(transProcessBarcodeResponse.ResponseMessage);
                                Vibrate();

                            }
                            foreach (TerminalTransactionScanLogEntry logEntry in m_TerminalTransaction.ScanLog)
                            {
                                BarcodeBuffer.Add(logEntry);
                            }

                            UpdateBufferInfo();
                        }
                        else 
                        {
                            // Goes through the ErrorMessage setter, so the text disappears on its
                            // own after six seconds.
                            ErrorMessage = transProcessBarcodeResponse.ResponseMessage;
                            Vibrate();
                        }
                    }
                    catch (Exception ex)
                    {
                        // display error popup.
                        ErrorMessage = "EXCEPTION :" + ex.Message;
                        Vibrate();
                    }

                }
            }

            // Clear scanned Barcode anyway.
            ScannedBarcode = string.Empty;
            IsBusy = false;


        }


        async Task ExecuteClearBarcodeBufferCommand()
        {
            // Acts on DataStore's local buffer only. UpdateBufferInfo reads
            // TerminalTransaction.ScanLog, which this method does not change.
            DataStore.ClearBarcodeBuffer();

            ScannedBarcode = string.Empty;
            UpdateBufferInfo();
            ClearErrorMessage();
        }


        async Task ExecuteRemoveLastBarcodeCommand()
        {
            // Same as clearing: only DataStore's buffer changes, and the shown count comes from
            // TerminalTransaction.ScanLog.
            DataStore.RemoveLastBarcodeFromBuffer();

            ScannedBarcode = string.Empty;
            UpdateBufferInfo();
            ClearErrorMessage();
        }


        async Task ExecuteRemoveScanLogEntryCommand(TerminalTransactionScanLogEntry scanLogEntry)
        {
            // A null parameter does nothing. After confirmation the entry is deleted on the server
            // and the whole transaction is reloaded, which rebuilds BarcodeBuffer; exceptions from
            // either call reach the command.
            if (scanLogEntry != null)
            {
                bool answer = await Application.Current.MainPage.DisplayAlert("Confirm", "Remove this scanlog?", "Yes", "No");

                if (answer)
                {
                    await DataStore.DeleteTerminalTransactionScanLogAsync(scanLogEntry.ID);
                    await UpdateTransaction();

                    ClearErrorMessage();
                }
            }

            return;

        }





        async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // First ask user if transaction should be cancelled if buffer contains barcodes.
            if (TerminalTransaction.ScanLog.Count != 0)
            {
                bool answer = await Application.Current.MainPage.DisplayAlert("Cancel", "Are you sure you want to cancel the transaction? The transaction will be dropped", "Yes", "No");

                if (answer == false)
                {
                    IsBusy = false;
                    return;
                }
            }

            // Remove the Terminal Transaction from the DB first.
            bool isDeletedTransaction = false;
            try
            {
                // An exception is written to debug output and treated like a delete that returned
                // false.
                isDeletedTransaction = await  DataStore.DeleteTerminalTransactionAsync(TerminalTransaction.ID);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }

            // The page is left in both cases. A failed delete, or a call that fails, is only
            // reported to the user.
            if (isDeletedTransaction)
            { 
                // Then leave the page
                await Shell.Current.Navigation.PopAsync();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Failed deleting transaction.", "OK");
                await Shell.Current.Navigation.PopAsync();
            }
            IsBusy = false;
        }


        public void UpdateBufferInfo()
        {
            // Example: 0 entries gives "0 barcodes" with the buffer commands disabled, 1 gives "1
            // barcode", and 5 gives "5 barcodes" with the commands enabled.
            int transactionBufferCount = TerminalTransaction.ScanLog.Count;
            string statusInfo = string.Format("{0} barcodes", transactionBufferCount);

            if (transactionBufferCount == 1)
            {
                statusInfo = "1 barcode";
            }

            BufferInfo = statusInfo;

            BufferCommandsEnabled = (transactionBufferCount > 0);
        }



        async Task ExecuteSimulateScanCommand()
        {

            // The count comes from DataStore, not BarcodeBuffer. The first two simulated scans use
            // fixed sample values, and later ones use random numbers.
            int readCount = DataStore.GetBarcodesCount();

            // 123456789
            if (readCount == 0)
            {
                ScannedBarcode = "123456789";
            }
            // 40212345678000032135
            else if (readCount == 1)
            {
                ScannedBarcode = "40212345678000032135";
            }
            // random barcodes
            else
            {
                // Random.Next excludes its upper bound, so values run from 100000000 to 999999998.
                // Invariant culture keeps the text as plain digits.
                ScannedBarcode = random.Next(100000000, 999999999).ToString(CultureInfo.InvariantCulture);
            }

            // Runs the same path as a real scan, including the IsBusy guard and the server check.
            await ExecuteAddBarcodeToBufferCommand();

        }


        public void UpdateModeInfo()
        {
            // Shows the current terminal's name from global state and raises the change
            // notification for ModeInfo explicitly.
            ModeInfo = App.GlobalState.CurrentTerminalName;
            OnPropertyChanged("ModeInfo");
        }

        public void ClearErrorMessage()
        {
            ErrorMessage = string.Empty;
        }


        public async Task<TerminalTransactionCommitResponse> CommitTerminalTransaction(int StorageZoneID = 0)
        {
            TerminalTransactionCommitRequest transactionCommitReq = new TerminalTransactionCommitRequest() { TerminalTransactionID = TerminalTransaction.ID };

            // Only a positive ID overrides the selection: 0, the default, or a negative value
            // falls back to SelectedStorageZone.
            if (StorageZoneID > 0)
            {
                transactionCommitReq.CargoTransferDestinationTerminalStorageZoneID = StorageZoneID;
            }
            else
            {
                // SelectedStorageZone must be set here; this read happens before the try block, so
                // a failure reaches the caller instead of becoming an error response.
                transactionCommitReq.CargoTransferDestinationTerminalStorageZoneID = SelectedStorageZone.ID;
            }

            try
            {
                // No answer, or a call that fails, comes back as a commit that did not happen.
                return await DataStore.CommitTerminalTransaction(transactionCommitReq) ?? new TerminalTransactionCommitResponse();
            }
            catch (Exception ex)
            {
                // The exception text is carried in ErrorMessage, which the zone-scan path shows in
                // an alert.
                return new TerminalTransactionCommitResponse { ErrorMessage = ex.Message };
            }

        }


        public async void LoadTerminalStorageZones()
        {
            // A null list in global state leaves the current entries in place; otherwise the list
            // is replaced wholesale, in the global list's order.
            List<TerminalStorageZone> zoneslist = App.GlobalState.CurrentTerminalStorageZones;

            if (zoneslist != null)
            {
                TerminalStorageZoneList.Clear();
                foreach (TerminalStorageZone storageZone in zoneslist)
                {
                    TerminalStorageZoneList.Add(storageZone);
                }
            }

        }

        private async Task ExecuteRefreshOrdersCommand()
        {
            if (IsRefreshing)
            {
                return;
            }

            IsRefreshing = true;
            try
            {
                // Failures are shown through ErrorMessage, and UpdateBufferInfo runs even after a
                // failed reload, so the count follows whatever TerminalTransaction now holds.
                await UpdateTransaction();
            }
            catch (Exception ex)
            {
                ErrorMessage = "EXCEPTION :" + ex.Message;
            }
            UpdateBufferInfo();
            IsRefreshing = false;
        }
    }
}
