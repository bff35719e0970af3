/*
 * Lists the inventory audits of the current terminal and opens the one the user selects. The load
 * command fills InventoryAudits from the data store, the refresh command runs the same load under
 * IsRefreshing, and the open command goes to the details page with the selected audit's ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.Views;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class InventoryAuditsViewModel : BaseViewModel
    {
        InventoryAuditInfo m_SelectedItem;
        bool m_isRefreshing;

        public InventoryAuditInfo SelectedItem { get { return m_SelectedItem; } set { SetProperty(ref m_SelectedItem, value); } }
        public bool IsRefreshing { get { return m_isRefreshing; } set { SetProperty(ref m_isRefreshing, value); } }

        public ObservableCollection<InventoryAuditInfo> InventoryAudits { get; set; }
        public Command LoadInventoryAuditsCommand { get; set; }
        public Command RefreshCommand { get; set; }
        public Command OpenInventoryDetailsCommand { get; set; }

        public InventoryAuditsViewModel()
        {
            Title = "Select Inventory Audit";

            InventoryAudits = new ObservableCollection<InventoryAuditInfo>();

            IsRefreshing = false;

            LoadInventoryAuditsCommand = new Command(async () => await ExecuteLoadInventoryAuditsCommandAsync());
            RefreshCommand = new Command(async () => await ExecuteRefreshCommandAsync());
            OpenInventoryDetailsCommand = new Command(async () => await ExecuteOpenInventoryDetailsCommandAsync());

        }

        /// <summary>
        /// Loads by App.GlobalState.CurrentTerminalID. The list is only cleared after the request
        /// returns, so a failed request leaves the old items in place. Errors are swallowed, and
        /// the finally block still releases IsBusy.
        /// </summary>
        async Task ExecuteLoadInventoryAuditsCommandAsync()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                int terminalID = App.GlobalState.CurrentTerminalID;

                IEnumerable<InventoryAuditInfo> items = await DataStore.GetInventoryAuditsAsync(terminalID);

                InventoryAudits.Clear();

                foreach (InventoryAuditInfo item in items)
                {
                    InventoryAudits.Add(item);
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Does nothing when nothing is selected; after navigation the selection is cleared.
        /// </summary>
        async Task ExecuteOpenInventoryDetailsCommandAsync()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            if (SelectedItem != null)
            {
                int ID = SelectedItem.ID;


                await Shell.Current.GoToAsync($"{nameof(InventoryAuditDetailsPage)}?auditid={ID}");

                SelectedItem = null;
            }

            IsBusy = false;
        }

        /// <summary>
        /// If a load is already running, the inner call returns at once and the spinner stops
        /// without new data.
        /// </summary>
        async Task ExecuteRefreshCommandAsync()
        {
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
