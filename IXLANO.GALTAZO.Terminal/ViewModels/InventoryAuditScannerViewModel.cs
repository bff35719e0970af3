/*
 * Drives the scanning screen for one inventory audit transaction that is held on the server.
 * JoinTransaction starts the audit for the current user and loads the transaction. After that,
 * each scanned code goes through ExecuteAddBarcodeToBufferCommand, which either posts it as a scan
 * or, for a storage zone code, commits the transaction. After each successful server answer the
 * transaction is replaced, BarcodeBuffer is rebuilt from its ScanLog, and UpdateBufferInfo
 * recounts it. IsBusy keeps the handlers that check it from overlapping, and each step that finds
 * the transaction no longer Open shows an alert and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Views;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Shipper.Globals;
using Xamarin.Forms;
using System.Globalization;
using Xamarin.Essentials;

using static IXLANO.GALTAZO.Terminal.App;


namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class InventoryAuditScannerViewModel : BaseViewModel
    {
        /// <summary>
        /// The last transaction received from the server; its ID, ScanLog, ResponsiblePersonID and
        /// ResponsiblePersonName are read from it throughout the class.
        /// </summary>
        TerminalTransaction m_TerminalTransaction;
        /// <summary>
        /// Set by the caller before JoinTransaction and must be above zero; ExecuteGoBackCommand
        /// also sends this field, not the loaded transaction's ID, in its reset request.
        /// </summary>
        public int TerminalTransactionID;
        string m_ScannedBarcode;
        
        /// <summary>
        /// Used only by the simulated scan to make nine-digit codes.
        /// </summary>
        Random random = new Random();
        /// <summary>
        /// Bound to the entry field; cleared after each processed scan and by the buffer commands.
        /// </summary>
        public string ScannedBarcode { get { return m_ScannedBarcode; } set { SetProperty(ref m_ScannedBarcode, value); } }
        bool m_isRefreshing;
        /// <summary>
        /// Pull-to-refresh state, kept apart from IsBusy, so it only blocks a second refresh.
        /// </summary>
        public bool IsRefreshing { get { return m_isRefreshing; }set { SetProperty(ref m_isRefreshing, value); } }

        /// <summary>
        /// Mirror of the transaction's ScanLog for the list; it is cleared and refilled in full
        /// after each server answer rather than edited in place.
        /// </summary>
        public ObservableCollection<TerminalTransactionScanLogEntry> BarcodeBuffer { get; }
        /// <summary>
        /// Counted again on each read; nothing in this class raises a change notice for it when the
        /// buffer changes.
        /// </summary>
        public int BarcodeCount => BarcodeBuffer.Count();
        string m_BufferInfo;
        public string BufferInfo { get { return m_BufferInfo; }set { SetProperty(ref m_BufferInfo, value); } }
        bool m_BufferCommandsEnabled;
        /// <summary>
        /// Set to true by UpdateBufferInfo; nothing in this class sets it back to false.
        /// </summary>
        public bool BufferCommandsEnabled { get { return m_BufferCommandsEnabled; } set { SetProperty(ref m_BufferCommandsEnabled, value); } }

        bool m_IsSimulationCommandsVisible = false;
        public bool IsSimulationCommandsVisible { get { return m_IsSimulationCommandsVisible; } set { SetProperty(ref m_IsSimulationCommandsVisible, value); } }

        /// <summary>
        /// The value lives in App.GlobalState, so it is shared beyond this view model; the change
        /// notice is raised by hand because SetProperty has no local field to update here.
        /// </summary>
        public bool IsManualEntry { get => GlobalState.IsManualEntry; set {
			App.GlobalState.IsManualEntry = value;
			OnPropertyChanged(nameof(IsManualEntry));
		} }

        string m_ErrorMessage;

        /// <summary>
        /// Setting a message also refreshes IsErrorMessageVisible; an empty value hides the message
        /// and starts no timer.
        /// </summary>
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { 
                SetProperty(ref m_ErrorMessage, value);
                OnPropertyChanged(nameof(IsErrorMessageVisible));

                if (!string.IsNullOrEmpty(value))
                {
                    // Each non-empty message starts its own one-shot timer, which stops because
                    // the callback returns false.
                    Device.StartTimer(TimeSpan.FromSeconds(6), () =>
                    {
                        // Only the message this timer was started for is cleared; a newer message keeps
                        // its own full time.
                        if (!ReferenceEquals(m_ErrorMessage, value))
                            return false;
                        SetProperty(ref m_ErrorMessage, string.Empty);
                        OnPropertyChanged(nameof(IsErrorMessageVisible));
                        return false;
                    });
                }
            } 
        }

        /// <summary>
        /// Assigning through the property notifies bindings; paths that write m_TerminalTransaction
        /// directly do not raise this notice.
        /// </summary>
        public TerminalTransaction TerminalTransaction { get { return m_TerminalTransaction; } set { SetProperty(ref m_TerminalTransaction, value); } }

        /// <summary>
        /// A message made only of whitespace counts as hidden, although the setter still starts a
        /// timer for it.
        /// </summary>
        public bool IsErrorMessageVisible => !string.IsNullOrWhiteSpace(ErrorMessage);

        /// <summary>
        /// Compares the current user with the loaded transaction, so it only gives a real answer
        /// after JoinTransaction has filled m_TerminalTransaction.
        /// </summary>
        public bool IsResponsiblePerson => App.GlobalState.CurrentUser.Id == m_TerminalTransaction.ResponsiblePersonID;

        #region Commands
        public ICommand NavigateToCreateCargoCommand { get; }
        public ICommand RefreshOrdersCommand { get; }
        public ICommand AddBarcodeToBufferCommand { get; }
        public ICommand ClearBarcodeBufferCommand { get; }
        public ICommand SimulateScanCommand { get; }
        public ICommand RemoveLastBarcodeCommand { get; }
        public ICommand GoBackCommand { get; }
        public Command<TerminalTransactionScanLogEntry> RemoveScanLogEntryCommand { get; }
        public Command<int> ScanLogAttachementPhotoCommand { get; }
        public Command<int> EditCargoCommand { get; }
        

        #endregion
        public InventoryAuditScannerViewModel()
        {
            // Starts with an empty transaction so that the members reading m_TerminalTransaction
            // have an object before JoinTransaction runs.
            m_TerminalTransaction = new TerminalTransaction();
            m_ScannedBarcode = string.Empty;

            BarcodeBuffer = new ObservableCollection<TerminalTransactionScanLogEntry>();
            m_IsSimulationCommandsVisible = false;

            // Each command wraps its async handler in a lambda that only awaits it and adds no
            // error handling of its own.
            NavigateToCreateCargoCommand = new Command(async () => await ExecuteNavigateToCreateCargoCommand());
            RefreshOrdersCommand = new Command(async () => await ExecuteRefreshOrdersCommand());
            AddBarcodeToBufferCommand = new Command(async () => await ExecuteAddBarcodeToBufferCommand());
            ClearBarcodeBufferCommand = new Command(async () => await ExecuteClearBarcodeBufferCommand());
            RemoveLastBarcodeCommand = new Command(async () => await ExecuteRemoveLastBarcodeCommand());
            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            RemoveScanLogEntryCommand = new Command<TerminalTransactionScanLogEntry>(async (param) => await ExecuteRemoveScanLogEntryCommand(param));
            ScanLogAttachementPhotoCommand = new Command<int>(async (param) => await ExecuteScanLogAttachementPhotoCommand(param));
            EditCargoCommand = new Command<int>(async (param) => await ExecuteEditCargoCommand(param));
            
            SimulateScanCommand = new Command(async () => await ExecuteSimulateScanCommand());

            // Replaced with the transaction number once JoinTransaction succeeds.
            Title = "Transaction";

            ClearErrorMessage();
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or catch its errors. Each failure it
        /// checks for shows an alert and pops the page.
        /// </summary>
        public async void JoinTransaction()
        {
			if (TerminalTransactionID > 0)
			{
                // Begins the audit with the current user as responsible person; the answer carries
                // the full transaction, including the scans already in its log.
                InventoryAuditRequest inventoryAuditRequest = new InventoryAuditRequest
                {
                    TerminalTransactionID = TerminalTransactionID,
                    ResponsiblePersonID = GlobalState.CurrentUser.Id
                };

                InventoryAuditResponse response = await DataStore.BeginInventoryAuditTerminalTransactionAsync(inventoryAuditRequest);

                // A missing answer or a transaction that is not Open ends the screen; IsBusy is
                // reset here because this path returns early.
                if (response == null || response.TerminalTransaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");

                    await Shell.Current.Navigation.PopAsync();

                    IsBusy = false;

                    return;
                }

                if (response != null)
                {
                    if (response.TerminalTransaction.ID > 0)
                    {
                        TerminalTransaction = response.TerminalTransaction;
                        Title = $"Transaction {TerminalTransaction.ID}";
                        
                        // Scans already in the server's log are copied in, so the list shows them
                        // from the start.
                        BarcodeBuffer.Clear();
                        foreach (TerminalTransactionScanLogEntry logEntry in m_TerminalTransaction.ScanLog)
                        {
                            BarcodeBuffer.Add(logEntry);
                        }

                        UpdateBufferInfo();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", response.ResponseMessage, "OK");

                        await Shell.Current.Navigation.PopAsync();
                    }

                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Couldn't load transaction!", "OK");
                        
                    await Shell.Current.Navigation.PopAsync();
                }
               
			}
			else
			{
                await Application.Current.MainPage.DisplayAlert("Error", "Couldn't load transaction!", "OK");

                await Shell.Current.Navigation.PopAsync();
            }

        }

        /// <summary>
        /// Reloads the transaction by m_TerminalTransaction.ID and rebuilds BarcodeBuffer; it runs
        /// after deletes, successful uploads and pull-to-refresh. The buffer is emptied before the
        /// request, so on the closed-transaction path it stays empty while the page pops.
        /// </summary>
        public async Task UpdateTransaction()
        {
            BarcodeBuffer.Clear();

            TerminalTransaction terminalTransaction = await DataStore.GetTerminalTransactionAsync(m_TerminalTransaction.ID);

            if (terminalTransaction == null || terminalTransaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");

                await Shell.Current.Navigation.PopAsync();

                IsBusy = false;

                return;
            }

            // Only an ID above zero counts as a loaded transaction; otherwise the emptied buffer
            // and the old transaction are left as they are.
            if (terminalTransaction?.ID > 0)
            {
                TerminalTransaction = terminalTransaction;

                foreach (TerminalTransactionScanLogEntry logEntry in TerminalTransaction.ScanLog)
                {
                    BarcodeBuffer.Add(logEntry);
                }

                UpdateBufferInfo();
            }

        }


        /// <summary>
        /// Handles a scan or a manual entry. A code starting with the storage zone prefix finishes
        /// the audit, and any other code is posted to the server as a scan. At the end
        /// ScannedBarcode is cleared and IsBusy released; the early returns release IsBusy
        /// themselves but leave the code in place.
        /// </summary>
        async Task ExecuteAddBarcodeToBufferCommand()
        {
            // A scan that arrives while another is still in flight is dropped, not queued.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            ClearErrorMessage();

            // An empty entry only clears the error message and releases IsBusy.
            if (!string.IsNullOrEmpty(ScannedBarcode))
            {
                if (ScannedBarcode.StartsWith(TerminalStorageZone.ZoneIdentifierPrefix))
                {
                    // Only the transaction's responsible person may commit; anyone else gets an
                    // alert naming that person.
                    if (IsResponsiblePerson)
                    {
                        // The text after the prefix must parse as an integer. For example, the
                        // prefix followed by 12 parses to 12 and goes on to commit, while the
                        // prefix followed by letters fails to parse and the code is cleared with
                        // no message.
                        if (int.TryParse(ScannedBarcode.Substring(TerminalStorageZone.ZoneIdentifierPrefix.Length), out int storageZoneID))
                        {
                            // Committing with an empty list needs an extra confirmation; answering
                            // No returns and leaves the transaction open.
                            if (BarcodeBuffer.Count == 0)
                            {
                                bool confirm = await Application.Current.MainPage.DisplayAlert("Warning", "You have not scanned any barcodes! Are you sure you want to complete the transaction?", "Yes", "No");

                                if (!confirm)
                                {
                                    IsBusy = false;
                                    return;
                                }
                            }
                            
                            // The result is never null, because CommitTerminalTransaction turns a
                            // missing answer or an exception into a response that is not
                            // committed.
                            TerminalTransactionCommitResponse result = await CommitTerminalTransaction();

                            if (result.IsCommitted)
                            {

                                await Application.Current.MainPage.DisplayAlert("Success", "Transaction completed!", "OK");
                                // After a successful commit the app goes back to the root page,
                                // not just one level.
                                await Shell.Current.Navigation.PopToRootAsync();
                            }
                            else
                            {
                                // A server message is shown if there is one, otherwise a generic
                                // text; the page stays open in both cases.
                                if (!String.IsNullOrWhiteSpace(result.ErrorMessage))
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", result.ErrorMessage, "OK");
                                }
                                else
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", "Error completing Transaction", "OK");
                                }
                            }
                        }
                    }
                     else
                  {
					 await Application.Current.MainPage.DisplayAlert("Commit", $"Only the responsible person, \n{TerminalTransaction.ResponsiblePersonName}, can commit the transaction", "Ok");                    
				  }
                }
                else
                {


                    // The scan is sent with the transaction's ID. The server answers with the
                    // updated transaction and the new log entry.
                    TerminalTransactionProcessBarcodeRequest request = new TerminalTransactionProcessBarcodeRequest
                    {
                        TerminalTransactionID = m_TerminalTransaction.ID,
                        Barcode = ScannedBarcode
                    };
                    try {

                        TerminalTransactionProcessBarcodeResponse response = await DataStore.PostTerminalTransactionProcessBarcodeAsync(request);
                        // A missing answer or a transaction that is no longer Open closes the
                        // page, the same way as in JoinTransaction.
                        if (response == null || response.TerminalTransaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");

                            await Shell.Current.Navigation.PopAsync();

                            IsBusy = false;

                            return;
                        }
                        // Success needs both the transaction and the new log entry to have IDs
                        // above zero; anything else is treated as a rejected scan, and its
                        // ResponseMessage is shown.
                        if (response?.TerminalTransaction.ID > 0 && response.TerminalTransactionScanLogEntry.ID > 0)
                        {
                            // Written to the field, so no TerminalTransaction change notice is
                            // raised; the lines below refresh the list and BufferInfo instead.
                            m_TerminalTransaction = response.TerminalTransaction;

                            BarcodeBuffer.Clear();
						
							// A message that comes with a successful scan is shown as a long
							// toast, not as the error text.
							if (!string.IsNullOrEmpty(response.ResponseMessage))
							{
								DependencyService.Get<IMessageService>().LongAlert(response.ResponseMessage);
							}

                            foreach (TerminalTransactionScanLogEntry logEntry in m_TerminalTransaction.ScanLog)
                            {
                                BarcodeBuffer.Add(logEntry);
                            }

                            Vibrate();

                            UpdateBufferInfo();
                        }
                        else
                        {
                            // The rejection text goes to ErrorMessage, which clears itself after
                            // six seconds.
                            ErrorMessage = response.ResponseMessage;
                            Vibrate();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures of the call itself are shown the same way, with an EXCEPTION
                        // prefix in front of the exception's message.
                        ErrorMessage = "EXCEPTION :" + ex.Message;
                        Vibrate();
                    }
                }
            }

            ScannedBarcode = string.Empty;
 
            IsBusy = false;
        }

        /// <summary>
        /// Clears the data store's own barcode buffer, not BarcodeBuffer. UpdateBufferInfo then
        /// counts the transaction's ScanLog, which this command does not change.
        /// </summary>
        async Task ExecuteClearBarcodeBufferCommand()
        {
            DataStore.ClearBarcodeBuffer();
            ScannedBarcode = string.Empty;
            UpdateBufferInfo();
            ClearErrorMessage();
        }

        /// <summary>
        /// Removes the last barcode from the data store's buffer; the server's scan log and
        /// BarcodeBuffer are not touched here.
        /// </summary>
        async Task ExecuteRemoveLastBarcodeCommand()
        {
            DataStore.RemoveLastBarcodeFromBuffer();

            ScannedBarcode = string.Empty;
            UpdateBufferInfo();
            ClearErrorMessage();

        }

        /// <summary>
        /// After a confirmation, deletes one entry on the server and then reloads the whole
        /// transaction, so the list follows the server's state rather than a local removal. A null
        /// entry does nothing.
        /// </summary>
        async Task ExecuteRemoveScanLogEntryCommand(TerminalTransactionScanLogEntry scanLogEntry)
        {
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
        }


        /// <summary>
        /// Handles leaving the screen. If the transaction is already closed, the page just pops.
        /// The responsible person can drop the audit after confirming, which asks the server to
        /// reset it; for anyone else RemovePersonWithoutScanlogAsync is called with their user ID
        /// and the audit stays open.
        /// </summary>
        async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;

            // The status comes back as an int and is compared with the numeric value of Open.
            int Status = await DataStore.GetTerminalTransactionStatusAsync(m_TerminalTransaction.ID);

            if (Status != (int)TerminalTransactionStatus.Open)
            {
                await Shell.Current.Navigation.PopAsync();

                IsBusy = false;

                return;
            }
			
            if (IsResponsiblePerson)
			{
                
                bool answer = await Application.Current.MainPage.DisplayAlert("Cancel","Are you sure you want to cancel the transaction? The transaction will be dropped", "Yes", "No");

                // Answering No keeps the user on the page with the transaction untouched.
                if (answer == false)
				{
                    IsBusy = false;
                    return;
				}

                InventoryAuditRequest inventoryAuditRequest = new InventoryAuditRequest
                {
                    TerminalTransactionID = TerminalTransactionID,
                    ResponsiblePersonID = GlobalState.CurrentUser.Id
                };

                InventoryAuditResponse response = await DataStore.ResetInventoryAuditTerminalTransactionAsync(inventoryAuditRequest);
                
                // Any status other than Draft, or no answer, is reported as a failed reset; the page
                // is popped either way.
                if (response?.TerminalTransaction?.TerminalTransactionStatus == TerminalTransactionStatus.Draft)
                {
                    await Shell.Current.Navigation.PopAsync();
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "Failed reseting transaction.", "OK");
                    await Shell.Current.Navigation.PopAsync();
                }
            }
            else
            {
                // The removal is posted first, then the user is told that the audit stays open.
                await DataStore.RemovePersonWithoutScanlogAsync(m_TerminalTransaction.ID, App.GlobalState.CurrentUser.Id);

                await Application.Current.MainPage.DisplayAlert("Transaction will be left open", $"Only the responsible person, \n{m_TerminalTransaction.ResponsiblePersonName}, can drop this transaction", "Ok");

                await Shell.Current.Navigation.PopAsync();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Counts m_TerminalTransaction.ScanLog, not BarcodeBuffer; the two match after each
        /// rebuild. For example, 0 gives "0 barcodes", 1 gives "1 barcode" and 7 gives "7
        /// barcodes".
        /// </summary>
        public void UpdateBufferInfo()
        {
            int barcodeCount = m_TerminalTransaction.ScanLog.Count;
            string bufferInfo = $"{barcodeCount} barcodes";

            if (barcodeCount == 1)
            {
                bufferInfo = $"1 barcode";
            }

            BufferInfo = bufferInfo;
            BufferCommandsEnabled = true;
        }

        /// <summary>
        /// Picks a test code based on the data store's barcode count and runs it through the normal
        /// scan path, so the same IsBusy guard and server calls apply.
        /// </summary>
        Task ExecuteSimulateScanCommand()
        {
            int count = DataStore.GetBarcodesCount();

            if (count == 0)
            {
                ScannedBarcode = "123456789";
            }
            else if (count == 1)
            {
                ScannedBarcode = "40212345678000032135";

            }
            else
            {
                // Random.Next leaves out the upper bound, so the value is always a nine-digit
                // number from 100000000 to 999999998.
                ScannedBarcode = random.Next(100000000, 999999999).ToString(CultureInfo.InvariantCulture);
            }

            return ExecuteAddBarcodeToBufferCommand();

        }

        public void ClearErrorMessage()
        {
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Sends only the transaction ID; the caller reads IsCommitted and ErrorMessage from the
        /// result.
        /// </summary>
        public async Task<TerminalTransactionCommitResponse> CommitTerminalTransaction()
        {
            TerminalTransactionCommitRequest request = new TerminalTransactionCommitRequest
            {
                TerminalTransactionID = m_TerminalTransaction.ID
            };

            TerminalTransactionCommitResponse result;
            try
            {
                // No answer, or a call that fails, comes back as a commit that did not happen.
                result = await DataStore.CommitTerminalTransaction(request) ?? new TerminalTransactionCommitResponse();
            }
            catch (Exception ex)
            {
                result = new TerminalTransactionCommitResponse { ErrorMessage = ex.Message };
            }

            return result;
        }

        /// <summary>
        /// Returns false, after showing an alert and popping the page, when the server reports any
        /// status other than Open.
        /// </summary>
        public async Task<bool> IsTransactionOpen()
        {
            int Status = await DataStore.GetTerminalTransactionStatusAsync(m_TerminalTransaction.ID);

            if (Status != (int)TerminalTransactionStatus.Open)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Transaction no longer active!", "OK");

                await Shell.Current.Navigation.PopAsync();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Guards only against overlapping refreshes; it does not check IsBusy, so it can run while
        /// a scan is being posted.
        /// </summary>
        async Task ExecuteRefreshOrdersCommand()
        {
            if (IsRefreshing)
            {
                return;
            }
            IsRefreshing = true;
            await UpdateTransaction();
            IsRefreshing = false;
        }


        /// <summary>
        /// Opens the cargo page with this transaction's ID in the route query; IsBusy blocks a
        /// second tap while navigation runs.
        /// </summary>
        public async Task ExecuteNavigateToCreateCargoCommand()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(CreateCargoPage)}?transactionid={m_TerminalTransaction.ID}");

            IsBusy = false;
        }


        /// <summary>
        /// Takes a photo for one scan log entry, passes it through IMediaService.ResizeImage with
        /// 800 and 800, and hands it to UploadAttachmentShowToast. If the camera is not supported
        /// an alert is shown, and when no photo comes back nothing is uploaded.
        /// </summary>
        public async Task ExecuteScanLogAttachementPhotoCommand(int ScanLogID)
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;


            if (MediaPicker.IsCaptureSupported)
            {
                FileResult photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions() { Title = "Take a photo of the package" });

                if (photo != null)
                {
                    Stream stream = await photo.OpenReadAsync();

                    DependencyService.Get<IMessageService>().ShortAlert("Uploading");

                    // The photo stream is copied whole into memory because ResizeImage takes a
                    // byte array.
                    MemoryStream ms = new MemoryStream();
                    stream.CopyTo(ms);
                    stream.Dispose();
                    byte[] resizedImage = DependencyService.Get<IMediaService>().ResizeImage(ms.ToArray(), 800, 800);


                    TerminalTransactionScanLogEntryAttachment scanLogAttachement = new TerminalTransactionScanLogEntryAttachment
                    {
                        TerminalTransactionScanLogEntryID = ScanLogID,
                        FileName = photo.FileName,
                        Content = resizedImage
                    };

                    // The upload runs off the command, so IsBusy is released right away. The
                    // outcome is reported only by toast. It runs on the main thread because its
                    // reload changes the bound list.
                    Device.BeginInvokeOnMainThread(() => UploadAttachmentShowToast(scanLogAttachement));
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Not Supported", "Camera feature is not supported on this device", "OK");
            }
                
            IsBusy = false;
        }

        /// <summary>
        /// Posts the attachment and reports the result by toast. A result with an ID above zero
        /// counts as success and triggers a reload of the transaction.
        /// </summary>
        async void UploadAttachmentShowToast(TerminalTransactionScanLogEntryAttachment attachment)
        {
            TerminalTransactionScanLogEntryAttachmentCreateResponse result = null;
            try
            {
                result = await DataStore.PostTerminalTransactionScanLogAttachment(attachment);
            }
            catch (Exception ex)
            {
                // Nobody awaits this method, so a failed request counts as a failed upload.
                System.Diagnostics.Debug.WriteLine(ex);
            }

            if (result?.ID > 0)
            {
                DependencyService.Get<IMessageService>().ShortAlert("Upload Completed");

                await UpdateTransaction();
            }
			else
			{
			   DependencyService.Get<IMessageService>().ShortAlert("Upload Failed");
			}
        }


        /// <summary>
        /// Opens the cargo page for an existing cargo, with both the cargo ID and this
        /// transaction's ID in the query.
        /// </summary>
        public async Task ExecuteEditCargoCommand(int CargoID)
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(CreateCargoPage)}?cargoid={CargoID}&transactionid={m_TerminalTransaction.ID}");

            IsBusy = false;
        }

    }

}
