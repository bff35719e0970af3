/*
 * Backs the arriving shipping order list for the current terminal. The constructor creates the
 * commands and runs the terminal check. The load command fetches arrivals in a window around
 * today's midnight into Orders. The scanner, details, new-arrival and settings commands move
 * between pages through Shell routes with query strings. IsBusy is shared by all handlers but
 * refresh as a guard against overlapping runs, while refresh uses IsRefreshing and then calls the
 * load.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    /// <summary>
    /// View model for the arriving list: same flow as departures, but check-in uses the TerminalEntry
    /// category and never joins by transaction ID alone.
    /// </summary>
    public class TerminalEntryShippingOrderInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Read by the scanner handler and set back to null once the user has answered its prompt.
        /// </summary>
        private TerminalEntryShippingOrderInfo m_SelectedItem;
        public TerminalEntryShippingOrderInfo SelectedItem
        {
            get => m_SelectedItem;
            set => SetProperty(ref m_SelectedItem, value);
        }
        private bool m_isRefreshing;

        public bool IsRefreshing
        {
            get => m_isRefreshing;
            set => SetProperty(ref m_isRefreshing, value);
        }
        private bool m_IsErrorMessageVisible;
        public bool IsErrorMessageVisible
        {
            get => m_IsErrorMessageVisible;
            set => SetProperty(ref m_IsErrorMessageVisible, value);
        }
        public ObservableCollection<TerminalEntryShippingOrderInfo> Orders { get; set; }
        public Command LoadOrdersCommand { get; set; }
        public Command RefreshOrdersCommand { get; set; }
        public Command NavigateToSettingsCommand { get; set; }
        public Command OpenScannerCommand { get; set; }
        public Command CreateNewArrivalTranscationCommand { get; set; }
        public Command<int> OpenShippingOrderDetailsCommand { get; set; }

        public TerminalEntryShippingOrderInfoViewModel()
        {
            m_IsErrorMessageVisible = false;
            Title = "Arriving";
            Orders = new ObservableCollection<TerminalEntryShippingOrderInfo>();
            IsRefreshing = false;
            LoadOrdersCommand = new Command(async () => await ExecuteLoadOrdersCommandAsync());
            RefreshOrdersCommand = new Command(async () => await ExecuteRefreshOrdersCommandAsync());
            NavigateToSettingsCommand = new Command(async () => await ExecuteNavigateToSettingsCommandAsync());
            OpenScannerCommand = new Command(async () => await ExecuteOpenScannerCommandAsync());
            CreateNewArrivalTranscationCommand = new Command(async () => await ExecuteCreateNewArrivalTranscationCommandAsync());
            OpenShippingOrderDetailsCommand = new Command<int>(async (param) => await ExecuteOpenShippingOrderDetailsCommandAsync(param));
            CheckTerminal();
        }
        /// <summary>
        /// Runs once from the constructor with the terminal ID present at that moment; an ID of 0
        /// or 1 shows the error message, 2 or more hides it.
        /// </summary>
        public void CheckTerminal()
        {
            if (App.GlobalState.CurrentTerminalID <= 1)
            {
                IsErrorMessageVisible = true;
            }
            else
            {
                IsErrorMessageVisible = false;
            }
        }
        async Task ExecuteLoadOrdersCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                int terminalID = App.GlobalState.CurrentTerminalID;
                // Six hours either side of local midnight today: 18:00 of the previous day to
                // 06:00 today.
                DateTime startTime = DateTime.Today.AddHours(-6);
                DateTime endTime = DateTime.Today.AddHours(6);

                var orders = await DataStore.GetShippingOrderArrivingAsync(terminalID, startTime, endTime);
                
                // Orders is emptied only after the fetch returns, so a fetch that throws leaves
                // the old list; the exception is dropped and finally still clears IsBusy.
                Orders.Clear();
                foreach (var order in orders)
                {
                    Orders.Add(order);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
        private async Task ExecuteOpenScannerCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            if (SelectedItem != null)
            {
                int orderID = SelectedItem.Id;
                bool answer;
                // The two branches differ only in prompt wording; a yes always navigates by order
                // ID, so an open transaction is reached through its order.
                if (SelectedItem.OpenTerminalTransactionID > 0)
                {
                    //Needs confirmation if they want to join a transaction on an order, or join a transaction
                    answer = await Application.Current.MainPage.DisplayAlert(
                        "Confirm",
                        $"Do you want to join an existing transaction on shipping order: {orderID} ?",
                        "Yes",
                        "No");
                }
                else
                {
                    //Needs confirmation if they want to start a transaction on an order.
                    answer = await Application.Current.MainPage.DisplayAlert(
                        "Confirm",
                        $"Do you want to start a loading transaction on shipping order: {orderID} ?",
                        "Yes",
                        "No");
                }
                if (answer)
                {
                    // The category enum interpolates as its member name; no commitmode parameter
                    // is sent.
                    await Shell.Current.GoToAsync($"{nameof(Views.TerminalCheckInPage)}?orderid={orderID}&category={TerminalTransactionCategory.TerminalEntry}");
                }
                SelectedItem = null;
            }
            // Reached whether or not an item was selected, so a tap with nothing selected only
            // sets and clears the flag.
            IsBusy = false;
        }
        async Task ExecuteNavigateToSettingsCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            await Shell.Current.GoToAsync("//SettingsPage");
            IsBusy = false;
        }
        async Task ExecuteRefreshOrdersCommandAsync()
        {
            if (IsRefreshing)
                return;

            IsRefreshing = true;

            // When a load is already running, this call returns at once through the IsBusy guard
            // and the refresh ends with the list unchanged.
            await ExecuteLoadOrdersCommandAsync();

            IsRefreshing = false;
        }
        async Task ExecuteCreateNewArrivalTranscationCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // Order ID 0 opens check-in with no order attached, for the TerminalEntry category and
            // without commitmode.
            await Shell.Current.GoToAsync($"{nameof(Views.TerminalCheckInPage)}?orderid=0&category={TerminalTransactionCategory.TerminalEntry}");
            IsBusy = false;
        }
        async Task ExecuteOpenShippingOrderDetailsCommandAsync(int shippingOrderID)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // The order ID comes from the command parameter, not from SelectedItem.
            await Shell.Current.GoToAsync($"{nameof(Views.ShippingOrderTabbedPage)}?orderid={shippingOrderID}");
            IsBusy = false;
        }
    }
}
