/*
 * Shows one inventory audit with its storage zones and sends the user to the scanner for a chosen
 * zone's terminal transaction. The audit is loaded by InventoryAuditID, which must be set before
 * LoadDataCommand or RefreshCommand runs; nothing in this class assigns it. Loading, zone
 * selection and going back share the IsBusy guard, while refresh has its own IsRefreshing guard
 * and then calls the same load method.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Models;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class InventoryAuditDetailsViewModel : BaseViewModel
    {
        private InventoryAudit m_InventoryAudit;
        private InventoryAuditZoneInfo m_SelectedItem;

        private bool m_isRefreshing;

        public InventoryAudit InventoryAudit
        {
            get { return m_InventoryAudit; }
            set { SetProperty(ref m_InventoryAudit, value); }
        }

        public InventoryAuditZoneInfo SelectedItem
        {
            get { return m_SelectedItem; }
            set { SetProperty(ref m_SelectedItem, value); }
        }

        public bool IsRefreshing
        {
            get { return m_isRefreshing; }
            set { SetProperty(ref m_isRefreshing, value); }
        }

        public int InventoryAuditID { get; set; }
        public ICommand RefreshCommand { get; }
        public ICommand LoadDataCommand { get; }
        public ICommand GoBackCommand { get; }
        public ICommand SelectZoneCommand { get; }

        public InventoryAuditDetailsViewModel()
        {
            // Replaced by the audit's ID once a load succeeds, for example "Inventory audit 12".
            Title = "Inventory audit";

            RefreshCommand = new Command(async () => await ExecuteRefreshCommandAsync());
            LoadDataCommand = new Command(async () => await ExecuteLoadInventoryAuditsCommandAsync());
            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            SelectZoneCommand = new Command(async () => await ExecuteSelectZoneCommand());
        }

        async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            // Pops only the current page, not the whole stack.
            await Shell.Current.Navigation.PopAsync();
            IsBusy = false;
        }

        async Task ExecuteLoadInventoryAuditsCommandAsync()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                // An audit that is already Completed is not shown: the user is told and the page
                // is popped, and the return still passes through finally, which clears IsBusy.
                InventoryAudit inventoryAudit = await DataStore.GetInventoryAuditAsync(this.InventoryAuditID);
                // A null result or an ID of 0 or less leaves InventoryAudit and Title unchanged.
                if (inventoryAudit != null && inventoryAudit.ID > 0)
                {
                    if (inventoryAudit.InventoryAuditStatus == IXLANO.GALTAZO.Shipper.Globals.InventoryAuditStatus.Completed)
                    {
                        await Application.Current.MainPage.DisplayAlert("Completed", "Inventory audit successfully completed!", "OK");
                        await Shell.Current.Navigation.PopAsync();
                        return;
                    }
                    InventoryAudit = inventoryAudit;
                    Title = $"Inventory audit {inventoryAudit.ID}";
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Any exception from the load, alerts or navigation is caught and discarded above,
                // so the page keeps its previous data and this line still clears IsBusy.
                IsBusy = false;
            }
        }

        async Task ExecuteSelectZoneCommand()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            if (SelectedItem != null)
            {
                // Transaction ID and zone name are read before the dialogs are awaited, and they
                // are used for the prompt text and the scanner route.
                int transactionID = SelectedItem.TerminalTransactionID;
                string zoneName = SelectedItem.TerminalStorageZoneName;
                bool confirm = false;
                // Only Open and Draft can lead to the scanner; Completed and any other
                // status only show a message.
                if(SelectedItem.TerminalTransactionStatus == IXLANO.GALTAZO.Shipper.Globals.TerminalTransactionStatus.Open)
                {
                    confirm = await Application.Current.MainPage.DisplayAlert("Confirm", $"Do you want to join an existing inventory transaction on zone:\n{zoneName} ?", "Yes", "No");
                }
                else if (SelectedItem.TerminalTransactionStatus == IXLANO.GALTAZO.Shipper.Globals.TerminalTransactionStatus.Draft)
                {
                    confirm = await Application.Current.MainPage.DisplayAlert("Confirm", $"Do you want to begin inventory transaction on zone:\n{zoneName} ?", "Yes", "No");
                }
                else if(SelectedItem.TerminalTransactionStatus == IXLANO.GALTAZO.Shipper.Globals.TerminalTransactionStatus.Completed)
                {
                    await Application.Current.MainPage.DisplayAlert("Completed", $"Inventory audit on {zoneName} is already completed!", "Ok");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", $"Inventory audit on {zoneName} is in unknown status!", "Ok");
                }

                if (confirm)
                {
                    // For example, transaction 57 navigates to
                    // InventoryAuditScannerPage?transactionid=57.
                    await Shell.Current.GoToAsync($"InventoryAuditScannerPage?transactionid={transactionID}");
                }
                // The selection is cleared whatever the status or answer, including after
                // navigating.
                SelectedItem = null;
            }

            IsBusy = false;
        }

        private async Task ExecuteRefreshCommandAsync()
        {
            // IsRefreshing is separate from IsBusy. If a load or selection is already running, the
            // load called below returns at once and the refresh ends without new data.
            if (IsRefreshing)
            {
                return;
            }

            IsRefreshing = true;
            await ExecuteLoadInventoryAuditsCommandAsync();
            IsRefreshing = false;
        }
    }
}
