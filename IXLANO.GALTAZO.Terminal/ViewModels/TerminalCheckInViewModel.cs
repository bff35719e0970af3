/*
 * Drives the screen for one terminal transaction. It creates, joins or reloads that transaction
 * through DataStore and copies the transaction's scan log into the bound BarcodeBuffer list. Each
 * scanned barcode goes to the server, and the transaction that comes back replaces the local one.
 * Create, join, reload and zone change all run the same refresh: assign the transaction, update
 * buffer text, mode, matched counts, title and order info, then refill BarcodeBuffer from ScanLog.
 * IsBusy makes most commands ignore a second tap while one is still awaiting, so each guarded path
 * has to reset it before it exits. Scanning a zone identifier can commit a zone transfer, and
 * going back either drops the transaction, leaves it open or just exits, depending on its status
 * and on who is responsible.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Globalization;
using System.IO;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    /// <summary>
    /// Holds one TerminalTransaction at a time; an ID of 0 means none is loaded yet, and
    /// CreateNewTransaction and JoinNewTransaction only act in that state.
    /// </summary>
    public class TerminalCheckInViewModel : BaseViewModel
    {
        private string m_ScannedBarcode;
        private int m_OrderID;
        private TerminalTransactionCategory m_TransactionCategory;
        private TerminalTransactionCommitMode m_TransactionCommitMode;
        private string m_CommitButtonText;
        private bool m_isRefreshing;
        /// <summary>
        /// Set by the caller before CreateNewTransaction; only a value above zero is copied into
        /// the create request, so 0 leaves the request's own default.
        /// </summary>
        public int ResourceAllocationID;
        private string m_BufferInfo;
        private bool m_BufferCommandsEnabled;
        private bool m_IsNewCargoButtonVisible;
        private bool m_IsSimulationCommandsVisible;
        private string m_ModeInfo;
        private string m_OrderInfo;
        private string m_ErrorMessage;
        /// <summary>
        /// The constructor fills this with an empty TerminalTransaction, so the computed text
        /// properties can read it before anything is loaded. The scan path assigns it directly,
        /// which raises no TerminalTransaction change.
        /// </summary>
        private TerminalTransaction m_TerminalTransaction;
        private TerminalStorageZone m_SelectedStorageZone;
        public string ScannedBarcode
        {
            get { return m_ScannedBarcode; }
            set { SetProperty(ref m_ScannedBarcode, value); }
        }
        public int OrderID
        {
            get { return m_OrderID; }
            set { SetProperty(ref m_OrderID, value); }
        }
        public TerminalTransactionCategory TransactionCategory
        {
            get { return m_TransactionCategory; }
            set { SetProperty(ref m_TransactionCategory, value); }
        }
        public TerminalTransactionCommitMode TransactionCommitMode
        {
            get { return m_TransactionCommitMode; }
            set { SetProperty(ref m_TransactionCommitMode, value); }
        }
        public string CommitButtonText
        {
            get { return m_CommitButtonText; }
            set { SetProperty(ref m_CommitButtonText, value); }
        }
        public bool IsRefreshing
        {
            get { return m_isRefreshing; }
            set { SetProperty(ref m_isRefreshing, value); }                        
        }
        public ObservableCollection<TerminalTransactionScanLogEntry> BarcodeBuffer { get; }
        public ObservableCollection<TerminalStorageZone> TerminalStorageZoneList { get; }
        /// <summary>
        /// Compares the current user's ID with the transaction's ResponsiblePersonID. It has no
        /// setter, so UpdateMatchedShipmentsAndPackages raises its change. It decides who may
        /// commit by zone scan and who may drop the transaction on back.
        /// </summary>
        public bool IsResponsiblePerson
        {
            get { return App.GlobalState.CurrentUser.Id == m_TerminalTransaction.ResponsiblePersonID; }
        }
        /// <summary>
        /// Counts the bound collection with LINQ; nothing in this class raises a change
        /// notification for it.
        /// </summary>
        public int BarcodeCount
        {
            get
            {
                return BarcodeBuffer.Count();
            }
        }
        /// <summary>
        /// Shows matched against total packages, for example 3 matched of 5 gives "3 / 5";
        /// refreshed through UpdateMatchedShipmentsAndPackages.
        /// </summary>
        public string PackagesMatchedText
        {
            get { return string.Format("{0} / {1}", m_TerminalTransaction.MatchedPackages, m_TerminalTransaction.TotalPackages); }
        }
        public string ShipmentsMatchedText
        {
            get { return string.Format("{0} / {1}", m_TerminalTransaction.MatchedShipments, m_TerminalTransaction.TotalShipments); }
        }
        /// <summary>
        /// Shows the transaction's count of barcodes that matched nothing, as plain text.
        /// </summary>
        public string NewPackagesText
        {
            get { return string.Format("{0}", m_TerminalTransaction.NotMatchedBarcodes); }
        }
        public string BufferInfo
        {
            get { return m_BufferInfo; }
            set { SetProperty(ref m_BufferInfo, value); }
        }
        public bool BufferCommandsEnabled
        {
            get { return m_BufferCommandsEnabled; }
            set { SetProperty(ref m_BufferCommandsEnabled, value); }
        }
        public bool IsNewCargoButtonVisible
        {
            get { return m_IsNewCargoButtonVisible; }
            set { SetProperty(ref m_IsNewCargoButtonVisible, value); }
        }        
        public bool IsSimulationCommandsVisible
        {
            get { return m_IsSimulationCommandsVisible; }
            set { SetProperty(ref m_IsSimulationCommandsVisible, value); }
        }
        /// <summary>
        /// Stored in App.GlobalState rather than in this instance, so the choice outlives this view
        /// model; the setter raises a change even when the value is unchanged.
        /// </summary>
        public bool IsManualEntry
        {
            get
            {
                return App.GlobalState.IsManualEntry;
            }
            set
            {
                App.GlobalState.IsManualEntry = value;
                OnPropertyChanged(nameof(IsManualEntry));
            }
        }
        public string ModeInfo
        {
            get { return m_ModeInfo; }
            set { SetProperty(ref m_ModeInfo, value); }
        }
        public string OrderInfo
        {
            get { return m_OrderInfo; }
            set { SetProperty(ref m_OrderInfo, value); }
        }
        /// <summary>
        /// Setting it also notifies IsErrorMessageVisible. A non-empty value starts a six-second
        /// timer whose callback returns false, so it fires once; an empty value starts no timer.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_ErrorMessage;
            }
            set
            {
                SetProperty(ref m_ErrorMessage, value);
                OnPropertyChanged(nameof(IsErrorMessageVisible));
                if (!string.IsNullOrEmpty(value))
                {
                    Device.StartTimer(System.TimeSpan.FromSeconds(6), delegate
                    {
                        // Only the message this timer was started for is cleared; a newer message keeps
                        // its own full time.
                        if (!ReferenceEquals(m_ErrorMessage, value))
                            return false;
                        SetProperty(ref m_ErrorMessage, string.Empty, nameof(ErrorMessage));
                        OnPropertyChanged(nameof(IsErrorMessageVisible));
                        return false;
                    });
                }
            }
        }
        public TerminalTransaction TerminalTransaction
        {
            get { return m_TerminalTransaction; }
            set { SetProperty(ref m_TerminalTransaction, value); }
        }
        /// <summary>
        /// Uses IsNullOrWhiteSpace, so a message made only of spaces stays hidden even though it
        /// still starts the clearing timer.
        /// </summary>
        public bool IsErrorMessageVisible
        {
            get { return !string.IsNullOrWhiteSpace(this.ErrorMessage); }
        }
        /// <summary>
        /// Null and an unchanged value are both ignored, so once a zone is picked the view cannot
        /// clear it back to null. SetScanLogTargetZone reads this choice.
        /// </summary>
        public TerminalStorageZone SelectedStorageZone
        {
            get
            {
                return m_SelectedStorageZone;
            }
            set
            {
                if (m_SelectedStorageZone != value && value != null)
                {
                    SetProperty(ref m_SelectedStorageZone, value);
                }
            }
        }
        public ICommand RefreshOrdersCommand { get; }
        public ICommand AddBarcodeToBufferCommand { get; }
        public ICommand ClearBarcodeBufferCommand { get; }
        public ICommand SimulateScanCommand { get; }
        public ICommand RemoveLastBarcodeCommand { get; }       
        public ICommand GoBackCommand { get; }
        public ICommand NavigateToCreateCargoCommand { get; }
        public ICommand NavigateToShipmentDetailsCommand { get; }
        /// <summary>
        /// Typed commands let a list item pass its scan log entry or an ID as the parameter.
        /// </summary>
        public Command<TerminalTransactionScanLogEntry> RemoveScanLogEntryCommand { get; }
        public Command<int> ScanLogAttachementPhotoCommand { get; }
        public Command<int> EditCargoCommand { get; }
        /// <summary>
        /// Used only by ExecuteSimulateScanCommand to build random barcodes.
        /// </summary>
        private Random random = new Random();
        /// <summary>
        /// Most fields are set directly, so no change notifications fire for them; CommitButtonText
        /// and OrderInfo go through their setters. Each command wraps an async method in an async
        /// lambda, so Execute returns at the method's first await.
        /// </summary>
        public TerminalCheckInViewModel()
        {
            m_OrderID = 0;
            m_TerminalTransaction = new TerminalTransaction();
            m_TransactionCommitMode = TerminalTransactionCommitMode.Regular;
            m_ScannedBarcode = string.Empty;
            BarcodeBuffer = new ObservableCollection<TerminalTransactionScanLogEntry>();
            TerminalStorageZoneList = new ObservableCollection<TerminalStorageZone>();
            m_IsSimulationCommandsVisible = false;
            m_IsNewCargoButtonVisible = false;
            CommitButtonText = "Commit";
            OrderInfo = "New Shipping Order";           
            RefreshOrdersCommand = new Command(async () => await ExecuteRefreshOrdersCommand());
            AddBarcodeToBufferCommand = new Command(async () => await ExecuteAddBarcodeToBufferCommand());
            ClearBarcodeBufferCommand = new Command(async () => await ExecuteClearBarcodeBufferCommand());
            RemoveLastBarcodeCommand = new Command(async () => await ExecuteRemoveLastBarcodeCommand());
            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            RemoveScanLogEntryCommand = new Command<TerminalTransactionScanLogEntry>(async (param) => await ExecuteRemoveScanLogEntryCommand(param));
            ScanLogAttachementPhotoCommand = new Command<int>(async (param) => await ExecuteScanLogAttachementPhotoCommand(param));
            EditCargoCommand = new Command<int>(async (param) => await ExecuteEditCargoCommand(param));
            NavigateToCreateCargoCommand = new Command(async () => await ExecuteNavigateToCreateCargoCommand());
            NavigateToShipmentDetailsCommand = new Command(async () => await ExecuteNavigateToShipmentDetailsCommand());
            SimulateScanCommand = new Command(async () => await ExecuteSimulateScanCommand());
            Title = "Transaction";
            // LoadTerminalStorageZones awaits nothing, so the zone list is filled before the
            // constructor returns.
            LoadTerminalStorageZones();
            ClearErrorMessage();
        }
        /// <summary>
        /// Only acts when no transaction is loaded (ID 0); otherwise it returns at once. A null
        /// reply or an ID of 0 leaves the screen unchanged, with no message.
        /// </summary>
        public async Task CreateNewTransaction()
        {
            if (this.m_TerminalTransaction.ID == 0)
            {
                // Responsible person is sent as 0; the start time is the local clock value with
                // its kind set to Unspecified.
                TerminalTransactionCreateRequest request = new TerminalTransactionCreateRequest
                {
                    TerminalID = App.GlobalState.CurrentTerminalID,
                    TerminalTransactionCategory = this.TransactionCategory,
                    ResponsiblePersonID = 0,
                    Description = "Created in Terminal Application",
                    ShippingOrderID = this.OrderID,
                    TerminalTransactionCommitMode = m_TransactionCommitMode,
                    TerminalBookingActualStarTimeUTC = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified)
                };
                if(ResourceAllocationID > 0)
                {
                    request.ResourceAllocationID = ResourceAllocationID; 
                }
                TerminalTransaction transaction = await DataStore.CreateTerminalTransactionAsync(request);
                if (transaction?.ID > 0)
                {
                    // Assigning through the property raises TerminalTransaction; the update calls
                    // that follow refresh the text derived from it before the list is rebuilt.
                    this.TerminalTransaction = transaction;                    
                    this.UpdateBufferInfo();
                    this.UpdateModeInfo();
                    this.UpdateMatchedShipmentsAndPackages();
                    this.UpdateTitleAndOrderInfo();
                    this.BarcodeBuffer.Clear();
                    // BarcodeBuffer is refilled entry by entry from ScanLog, so the list always
                    // mirrors the server's scan log order.
                    foreach(TerminalTransactionScanLogEntry scanLog in this.m_TerminalTransaction.ScanLog)
                    {
                        this.BarcodeBuffer.Add(scanLog);
                    }
                }
            }
        }
        /// <summary>
        /// Loads an existing transaction by ID instead of creating one, and only when none is
        /// loaded yet. A missing or non-Open transaction shows an alert and pops this page.
        /// </summary>
        public async Task JoinNewTransaction(int transactionID)
        {
            if (this.m_TerminalTransaction.ID == 0)
            {
                TerminalTransaction transaction = await DataStore.GetTerminalTransactionAsync(transactionID);
                if (transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");
                    await Shell.Current.Navigation.PopAsync();
                    return;
                }
                if (transaction?.ID > 0)
                {
                    this.TerminalTransaction = transaction;                    
                    this.UpdateBufferInfo();
                    this.UpdateModeInfo();
                    this.UpdateMatchedShipmentsAndPackages();
                    this.UpdateTitleAndOrderInfo();
                    this.BarcodeBuffer.Clear();
                    foreach (TerminalTransactionScanLogEntry scanLog in this.m_TerminalTransaction.ScanLog)
                    {
                        this.BarcodeBuffer.Add(scanLog);
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the current transaction by its ID. Because of the IsBusy guard, a call made
        /// while another guarded command is running is skipped entirely, with no retry.
        /// </summary>
        public async Task UpdateTransaction()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // The list is emptied before the fetch, so it stays empty while the request is in
            // flight.
            BarcodeBuffer.Clear();
            TerminalTransaction transaction = await DataStore.GetTerminalTransactionAsync(this.m_TerminalTransaction.ID);
            // A missing or no longer Open transaction ends the screen; IsBusy is reset before the
            // early return so the page can still be used if popping does not remove it.
            if (transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");
                await Shell.Current.Navigation.PopAsync();
                IsBusy = false;
                return;
            }
            if (transaction?.ID > 0)
            {
                this.TerminalTransaction = transaction;
                this.UpdateBufferInfo();
                this.UpdateModeInfo();
                this.UpdateMatchedShipmentsAndPackages();
                this.UpdateTitleAndOrderInfo();
                this.BarcodeBuffer.Clear();
                foreach (TerminalTransactionScanLogEntry scanLog in this.m_TerminalTransaction.ScanLog)
                {
                    this.BarcodeBuffer.Add(scanLog);
                }
            }     
            IsBusy = false;
        }        
        /// <summary>
        /// The main scan path. An empty ScannedBarcode does nothing except reset the field and
        /// IsBusy. A value with the zone prefix takes the commit branch, and any other value is
        /// sent to the server as a barcode.
        /// </summary>
        async Task ExecuteAddBarcodeToBufferCommand()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            this.ClearErrorMessage();
            if (!string.IsNullOrEmpty(this.ScannedBarcode))
            {
                if (this.ScannedBarcode.StartsWith(TerminalStorageZone.ZoneIdentifierPrefix))
                {
                    // A zone scan commits only in a TerminalZoneTransfer transaction that already has
                    // at least one entry in the buffer. Anywhere else the device vibrates and
                    // shows an error.
                    if (m_TerminalTransaction.TerminalTransactionCategory == TerminalTransactionCategory.TerminalZoneTransfer && this.BarcodeBuffer.Count() > 0)
                    {
                        // Only the responsible person may commit; anyone else gets an alert naming
                        // that person and the transaction stays open.
                        if (IsResponsiblePerson)
                        {
                            // The text after the prefix must be an integer, for example a suffix
                            // of "12" gives zone ID 12. A suffix that does not parse does nothing,
                            // with no message.
                            if (int.TryParse(this.ScannedBarcode.Substring(TerminalStorageZone.ZoneIdentifierPrefix.Length), out int storageZoneID))
                            {                                
                                // Passing the zone ID makes the commit move cargo to that storage
                                // zone.
                                TerminalTransactionCommitResponse commitResponse = await this.CommitTerminalTransaction(storageZoneID);
                                if (commitResponse.IsCommitted)
                                {
                                    string StorageZone = "Unknown Zone";
                                    // The zone name comes from the locally loaded list; an ID not
                                    // in that list is shown as "Unknown Zone".
                                    string SelectedZone = TerminalStorageZoneList.FirstOrDefault(x => x.ID == storageZoneID)?.Name;
                                    if (!string.IsNullOrEmpty(SelectedZone))
                                    {
                                        StorageZone = SelectedZone;
                                    }
                                    await Application.Current.MainPage.DisplayAlert("Success", "Transaction completed! Cargos with zone: (none) transfered to zone: " + StorageZone, "OK");
                                    // A completed commit returns to the root page instead of just
                                    // the previous one.
                                    await Shell.Current.Navigation.PopToRootAsync();
                                }
                                else if (!string.IsNullOrWhiteSpace(commitResponse.ErrorMessage))
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", commitResponse.ErrorMessage, "OK");
                                }
                                else
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", "Error completing Transaction", "OK");
                                }
                            }
                        }
                        else
                        {                            
                            await Application.Current.MainPage.DisplayAlert("Commit", "Only the responsible person, \n" + this.TerminalTransaction.ResponsiblePersonName + ", can commit the transaction", "Ok");
                        }
                    }
                    else
                    {
                        this.Vibrate();
                        await Application.Current.MainPage.DisplayAlert("Error", "Scanning zone identifier not supported in current context!", "OK");
                    }
                }
                else
                {
                    // Any other barcode is processed on the server against the current transaction
                    // ID.
                    TerminalTransactionProcessBarcodeRequest request = new TerminalTransactionProcessBarcodeRequest
                    {
                        TerminalTransactionID = this.m_TerminalTransaction.ID,
                        Barcode = this.ScannedBarcode
                    };
                    try
                    {
                        TerminalTransactionProcessBarcodeResponse response = await DataStore.PostTerminalTransactionProcessBarcodeAsync(request);
                        // A null response or a transaction that is no longer Open ends the screen.
                        // This early return skips clearing ScannedBarcode further down.
                        if (response == null || response.TerminalTransaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");
                            await Shell.Current.Navigation.PopAsync();
                            IsBusy = false;
                            return;
                        }
                        // A scan is accepted only when both the returned transaction and its new
                        // scan log entry have IDs above zero; otherwise ResponseMessage is shown
                        // as a rejection.
                        if (response?.TerminalTransaction.ID > 0 && response.TerminalTransactionScanLogEntry.ID > 0)
                        {                                                                                    
                            // Assigned to the field, not the property, so only buffer info and
                            // matched counts are refreshed here; title, order info and mode are
                            // left as they were.
                            this.m_TerminalTransaction = response.TerminalTransaction;                            
                            this.BarcodeBuffer.Clear();
                            // An accepted scan can still carry a message; it is shown as a long
                            // toast with a vibration rather than as an error.
                            if (!string.IsNullOrEmpty(response.ResponseMessage))
                            {
                                DependencyService.Get<IMessageService>().LongAlert(response.ResponseMessage);
                                this.Vibrate();
                            }
                            foreach (TerminalTransactionScanLogEntry scanLog in this.m_TerminalTransaction.ScanLog)
                            {
                                this.BarcodeBuffer.Add(scanLog);
                            }
                            this.UpdateBufferInfo();
                            this.UpdateMatchedShipmentsAndPackages();
                        }
                        else
                        {
                            // The rejection text goes to ErrorMessage, which the ErrorMessage
                            // timer clears after six seconds.
                            this.ErrorMessage = response.ResponseMessage;
                            this.Vibrate();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure of the request, including a thrown exception, is shown as an
                        // error with the exception text.
                        this.ErrorMessage = "EXCEPTION :" + ex.Message;
                        this.Vibrate();
                    }
                }
            }
            // Clearing the field readies it for the next scan; the early return above skips this
            // line.
            this.ScannedBarcode = string.Empty;
            IsBusy = false;            
        }        
        /// <summary>
        /// Works on the buffer kept in DataStore. UpdateBufferInfo then recounts from the
        /// transaction's ScanLog, which this method does not change.
        /// </summary>
        async Task ExecuteClearBarcodeBufferCommand()
        {
            DataStore.ClearBarcodeBuffer();
            this.ScannedBarcode = string.Empty;
            UpdateBufferInfo();
            ClearErrorMessage();
        }
        /// <summary>
        /// Removes the last entry from the DataStore buffer and then recounts from ScanLog, in the
        /// same way as the clear command.
        /// </summary>
        async Task ExecuteRemoveLastBarcodeCommand()
        {
            DataStore.RemoveLastBarcodeFromBuffer();
            this.ScannedBarcode = string.Empty;
            UpdateBufferInfo();
            ClearErrorMessage();
        }
        /// <summary>
        /// A null entry does nothing. After the user confirms, the entry is deleted on the server
        /// and the whole transaction is reloaded, so the list shows the server's state after the
        /// delete.
        /// </summary>
        async Task ExecuteRemoveScanLogEntryCommand(TerminalTransactionScanLogEntry scanLogEntry)
        {
            if (scanLogEntry != null)
            {
                bool result = await Application.Current.MainPage.DisplayAlert("Confirm", "Remove this scanlog?", "Yes", "No");
                if (result == true)
                {
                    await this.DataStore.DeleteTerminalTransactionScanLogAsync(scanLogEntry.ID);
                    await this.UpdateTransaction();
                    ClearErrorMessage();
                }
            }
        }
        /// <summary>
        /// Leaving the screen depends on the server status and on who the user is. A non-Open
        /// transaction just pops the page. The responsible person can drop the transaction after
        /// confirming. Anyone else is removed from the transaction, which stays open.
        /// </summary>
        async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // The status comes back as an int and is compared with the enum value cast to int.
            int TransactionStatus = await DataStore.GetTerminalTransactionStatusAsync(m_TerminalTransaction.ID);
            if(TransactionStatus != (int)TerminalTransactionStatus.Open)
            {
                await Shell.Current.Navigation.PopAsync();
                IsBusy = false;
                return;
            }
            if (IsResponsiblePerson)
            {
                bool result = await Application.Current.MainPage.DisplayAlert("Cancel", "Are you sure you want to cancel the transaction? The transaction will be dropped", "Yes", "No");
                if (result)
                {
                    // Starts as false, so both a false reply and an exception show the failure
                    // alert; the page is popped either way.
                    bool isDeleted = false;
                    try
                    {
                        isDeleted = await DataStore.DeleteTerminalTransactionAsync(m_TerminalTransaction.ID);
                    }
                    catch (System.Exception ex)
                    {
                        // A call that fails counts as a failed delete.
                        System.Diagnostics.Debug.WriteLine(ex);
                    }
                    if (isDeleted)
                    {
                        await Shell.Current.Navigation.PopAsync();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", "Failed deleting transaction.", "OK");
                        await Shell.Current.Navigation.PopAsync();
                    }
                }
                else
                {
                    // Declining keeps the user on the page; IsBusy is reset so the back command
                    // can be used again.
                    IsBusy = false;
                }
            }
            else
            {
                // Removes the current user from the transaction before leaving; the transaction is
                // neither committed nor deleted.
                await DataStore.RemovePersonWithoutScanlogAsync(m_TerminalTransaction.ID, App.GlobalState.CurrentUser.Id);
                await Application.Current.MainPage.DisplayAlert("Transaction will be left open", "Only the responsible person, \n" + this.m_TerminalTransaction.ResponsiblePersonName
                    + ", can drop this transaction", "Ok");
                await Shell.Current.Navigation.PopAsync();
            }
            IsBusy = false;
        }
        /// <summary>
        /// Counts entries in the transaction's ScanLog: 0 gives "0 barcodes" and disables the
        /// buffer commands, 1 gives "1 barcode", and 5 gives "5 barcodes".
        /// </summary>
        public void UpdateBufferInfo()
        {
            int TotalCount = m_TerminalTransaction.ScanLog.Count;
            string InfoString = string.Format("{0} barcodes", TotalCount);
            if (TotalCount == 1)
            {
                InfoString = "1 barcode";
            }
            this.BufferInfo = InfoString;
            this.BufferCommandsEnabled = TotalCount > 0;
        }
        /// <summary>
        /// Chooses a test barcode from the DataStore buffer count: a fixed nine-digit value at 0, a
        /// fixed twenty-digit value at 1, and after that a random nine-digit number from 100000000
        /// up to but not including 999999999. It then runs the normal scan path.
        /// </summary>
        async Task ExecuteSimulateScanCommand()
        {
            int count = this.DataStore.GetBarcodesCount();
            if (count == 0)
            {
                this.ScannedBarcode = "123456789";
            }
            else if (count == 1)
            {
                this.ScannedBarcode = "40212345678000032135";
            }
            else
            {
                this.ScannedBarcode = this.random.Next(100000000, 999999999).ToString(CultureInfo.InvariantCulture);
            }
            await this.ExecuteAddBarcodeToBufferCommand();
        }
        /// <summary>
        /// Shows the current terminal name from global state as the mode text.
        /// </summary>
        public void UpdateModeInfo()
        {
            this.ModeInfo = App.GlobalState.CurrentTerminalName;
            OnPropertyChanged(nameof(ModeInfo));
        }
        public void ClearErrorMessage()
        {
            this.ErrorMessage = string.Empty;
        }
        /// <summary>
        /// A StorageZoneID of 0 (the default) sends no destination zone; a value above zero asks
        /// the server to move cargo to that zone. On success OrderID takes the server's shipping
        /// order ID, which NavigateToDriverSearch then uses.
        /// </summary>
        public async Task<TerminalTransactionCommitResponse> CommitTerminalTransaction(int StorageZoneID = 0)
        {
            TerminalTransactionCommitRequest commitRequest = new TerminalTransactionCommitRequest
            {
                TerminalTransactionID = m_TerminalTransaction.ID,
                TerminalBookingActualEndTimeUTC = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified)
            };
            if (StorageZoneID > 0)
            {
                commitRequest.CargoTransferDestinationTerminalStorageZoneID = StorageZoneID;
            }            
            TerminalTransactionCommitResponse commitResponse;
            try
            {
                // No answer, or a call that fails, comes back as a commit that did not happen.
                commitResponse = await DataStore.CommitTerminalTransaction(commitRequest) ?? new TerminalTransactionCommitResponse();
            }
            catch (System.Exception ex)
            {
                // The exception text becomes the response's ErrorMessage, so callers show it
                // instead of the generic failure text.
                commitResponse = new TerminalTransactionCommitResponse { ErrorMessage = ex.Message };
            }
            if (commitResponse.IsCommitted)
            {
                this.OrderID = commitResponse.ShippingOrderID;
            }
            return commitResponse;
        }
        /// <summary>
        /// Passes OrderID as a query parameter; after a successful commit it holds the shipping
        /// order ID returned by the server.
        /// </summary>
        public async Task NavigateToDriverSearch()
        {
            await Shell.Current.GoToAsync($"{nameof(DriverSearchPage)}?orderid={this.OrderID}");
        }
        /// <summary>
        /// IsRefreshing guards pull-to-refresh separately from IsBusy. It is reset even when
        /// UpdateTransaction skipped its reload because another command was busy.
        /// </summary>
        async Task ExecuteRefreshOrdersCommand()
        {
            if (this.IsRefreshing)
                return;
            this.IsRefreshing = true;
            await UpdateTransaction();
            this.IsRefreshing = false;
        }
        /// <summary>
        /// The matched texts and IsResponsiblePerson are computed from the transaction and have no
        /// setters, so their changes have to be raised here after each new transaction.
        /// </summary>
        private void UpdateMatchedShipmentsAndPackages()
        {
            OnPropertyChanged(nameof(PackagesMatchedText));
            OnPropertyChanged(nameof(ShipmentsMatchedText));
            OnPropertyChanged(nameof(NewPackagesText));
            OnPropertyChanged(nameof(IsResponsiblePerson));
        }
        /// <summary>
        /// True when both matched counts equal their totals; a transaction with 0 of 0 shipments
        /// and packages counts as fully matched.
        /// </summary>
        public bool IsAllPackagesAndShipmentsMatched()
        {
            return m_TerminalTransaction.MatchedShipments == m_TerminalTransaction.TotalShipments && m_TerminalTransaction.MatchedPackages == m_TerminalTransaction.TotalPackages;
        }
        /// <summary>
        /// With a shipping order, OrderInfo is built from the parts that are present. For example,
        /// order 42, vehicle "A", no trailer and allocation 7 gives "42 ::: A ::: 7". Without an
        /// order, OrderInfo keeps its earlier text, and the title is always "Transaction" plus the
        /// ID.
        /// </summary>
        private void UpdateTitleAndOrderInfo()
        {
            if (m_TerminalTransaction.ShippingOrderID > 0)
            {
                this.OrderInfo = string.Format("{0}", m_TerminalTransaction.ShippingOrderID);
                if (!string.IsNullOrWhiteSpace(m_TerminalTransaction.Vehicle))
                {
                    this.OrderInfo += " ::: " + m_TerminalTransaction.Vehicle;
                }
                if (!string.IsNullOrWhiteSpace(m_TerminalTransaction.TrailerVehicle))
                {
                    this.OrderInfo += " ::: " + m_TerminalTransaction.TrailerVehicle;
                }
                if(m_TerminalTransaction.ResourceAllocationID > 0)
                {
                    this.OrderInfo += string.Format(" ::: {0}", m_TerminalTransaction.ResourceAllocationID);
                }
            }
            this.Title = string.Format("Transaction {0}", this.TerminalTransaction.ID);
        }
        /// <summary>
        /// Asks the server for the status. When it is not Open, this shows the same alert, pops the
        /// page and returns false, so the caller should stop its action.
        /// </summary>
        public async Task<bool> IsTransactionOpen()
        {
            if (await DataStore.GetTerminalTransactionStatusAsync(m_TerminalTransaction.ID) != (int)TerminalTransactionStatus.Open)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");
                await Shell.Current.Navigation.PopAsync();
                return false;
            }
            return true;
        }
        /// <summary>
        /// IsBusy is held only until GoToAsync completes, so taps made during the navigation are
        /// ignored.
        /// </summary>
        public async Task ExecuteNavigateToCreateCargoCommand()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(CreateCargoPage)}?transactionid={this.m_TerminalTransaction.ID}");
            IsBusy = false;
        }
        public async Task ExecuteNavigateToShipmentDetailsCommand()
        {
            if (IsBusy)
                return;
            IsBusy = true;
            // Passes both the shipping order ID and the transaction ID to the details page.
            await Shell.Current.GoToAsync($"{nameof(ShippingOrderTabbedPage)}?orderid={this.m_TerminalTransaction.ShippingOrderID}&transactionid={this.m_TerminalTransaction.ID}");
            IsBusy = false;
        }
        /// <summary>
        /// Needs camera capture support; a cancelled capture returns null and nothing is uploaded.
        /// The photo is copied into memory, resized to 800 by 800 through the platform media
        /// service, and wrapped as an attachment for the given scan log entry.
        /// </summary>
        public async Task ExecuteScanLogAttachementPhotoCommand(int ScanLogID)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            if (MediaPicker.IsCaptureSupported)
            {                
                FileResult photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions { Title = "Take a photo of the package" });
                if (photo != null)
                {
                    var stream = await photo.OpenReadAsync();
                    DependencyService.Get<IMessageService>().ShortAlert("Uploading");
                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    stream.Dispose();
                    var data = DependencyService.Get<IMediaService>().ResizeImage(memoryStream.ToArray(), 800, 800);
                    var attachment = new TerminalTransactionScanLogEntryAttachment()
                    {
                        TerminalTransactionScanLogEntryID = ScanLogID,
                        FileName = photo.FileName,
                        Content = data
                    };
                    // The upload is queued, so this command returns and releases IsBusy without
                    // waiting for the network call; it runs on the main thread because its reload
                    // changes the bound lists.
                    Device.BeginInvokeOnMainThread(() => UploadAttachmentShowToast(attachment));
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Not Supported", "Camera feature is not supported on this device", "OK");
            }           
            IsBusy = false;
        }
        /// <summary>
        /// Because this is async void, exceptions are not seen by the caller, so a failed request
        /// counts as a failed upload. A returned attachment ID above zero counts as success, and
        /// the transaction is then reloaded so the new attachment is listed.
        /// </summary>
        private async void UploadAttachmentShowToast(TerminalTransactionScanLogEntryAttachment attachment)
        {
            TerminalTransactionScanLogEntryAttachmentCreateResponse Result = null;
            try
            {
                Result = await DataStore.PostTerminalTransactionScanLogAttachment(attachment);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            if (Result?.ID > 0)
            {
                DependencyService.Get<IMessageService>().ShortAlert("Upload Completed");
                await UpdateTransaction();
            }else
            {
                DependencyService.Get<IMessageService>().ShortAlert("Upload Failed");
            }
        }
        /// <summary>
        /// Opens the same page used to create cargo, adding the cargo ID so it edits that cargo
        /// within this transaction.
        /// </summary>
        public async Task ExecuteEditCargoCommand(int CargoID)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(CreateCargoPage)}?cargoid={CargoID}&transactionid={this.m_TerminalTransaction.ID}");            
            IsBusy = false;
        }
        /// <summary>
        /// Copies the terminal's zones from global state into the bound list. A null list keeps
        /// whatever entries the bound list already has.
        /// </summary>
        public async void LoadTerminalStorageZones()
        {            
            List<TerminalStorageZone> ZoneList = App.GlobalState.CurrentTerminalStorageZones;
            if (ZoneList != null)
            {
                TerminalStorageZoneList.Clear();
                foreach(TerminalStorageZone storageZone in ZoneList)
                {
                    TerminalStorageZoneList.Add(storageZone);
                }
            }
        }
        /// <summary>
        /// Needs a picked zone and a scan log ID above zero; otherwise it only resets IsBusy. The
        /// server patches the entry's zone and returns the whole transaction, which then goes
        /// through the usual refresh.
        /// </summary>
        public async Task SetScanLogTargetZone(int scanlogID)
        {
            if (IsBusy)
                return;
            IsBusy = true;
            if (SelectedStorageZone != null && scanlogID > 0)
            {
                // The list is emptied before the request, so it stays empty while the request is
                // in flight.
                BarcodeBuffer.Clear();
                TerminalTransaction transaction = await DataStore.PatchTerminalTransactionScanLogStorageZone(scanlogID, SelectedStorageZone.ID);
                if(transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");
                    await Shell.Current.Navigation.PopAsync();
                    IsBusy = false;
                    return;
                }
                if (transaction?.ID > 0)
                {
                    this.TerminalTransaction = transaction;
                    UpdateBufferInfo();
                    this.UpdateModeInfo();
                    this.UpdateMatchedShipmentsAndPackages();
                    this.UpdateTitleAndOrderInfo();
                    this.BarcodeBuffer.Clear();
                    foreach (TerminalTransactionScanLogEntry scanLog in this.m_TerminalTransaction.ScanLog)
                    {
                        this.BarcodeBuffer.Add(scanLog);
                    }
                    DependencyService.Get<IMessageService>().ShortAlert("Target Zone Changed");
                }else
                {
                    // Reached when the server returns an Open transaction whose ID is not above
                    // zero; the list is left empty until the next reload.
                    DependencyService.Get<IMessageService>().LongAlert("Failed Updating Target Zone");
                }
            }
            IsBusy = false;
        }
    }
}
