/*
 * Backs the departing shipping order list for the current terminal. The constructor wires each
 * command to a private async handler and flags a missing terminal. LoadOrdersCommand fills Orders
 * with departures in a window around today's midnight, and the scanner, details, new-transaction
 * and settings commands navigate through Shell routes with query strings. Every handler except
 * refresh checks and sets the shared IsBusy flag, so while one runs the others return at once.
 * Refresh has its own IsRefreshing guard and then runs the load.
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
    public class TerminalDepartureShippingOrderInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Order picked in the list; only the scanner handler reads it, and it sets it back to null
        /// once the user has answered its prompt.
        /// </summary>
        private TerminalDepartureShippingOrderInfo m_SelectedItem;
        public TerminalDepartureShippingOrderInfo SelectedItem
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

        public ObservableCollection<TerminalDepartureShippingOrderInfo> Orders { get; set; }
        public Command LoadOrdersCommand { get; set; }
        public Command RefreshOrdersCommand { get; set; }
        public Command NavigateToSettingsCommand { get; set; }
        public Command OpenScannerCommand { get; set; }

        public Command CreateNewDepartureTranscationCommand { get; set; }
        public Command<int> OpenShippingOrderDetailsCommand { get; set; }

        public TerminalDepartureShippingOrderInfoViewModel()
        {
            m_IsErrorMessageVisible = false;
            Title = "Departing";
            Orders = new ObservableCollection<TerminalDepartureShippingOrderInfo>();

            LoadOrdersCommand = new Command(async () => await ExecuteLoadOrdersCommandAsync());
            RefreshOrdersCommand = new Command(async () => await ExecuteRefreshOrdersCommand());
            NavigateToSettingsCommand = new Command(async () => await ExecuteNavigateToSettingsCommandAsync());
            CreateNewDepartureTranscationCommand = new Command(async () => await ExecuteCreateNewDepartureTranscationCommandAsync());
            OpenScannerCommand = new Command(async () => await ExecuteOpenScannerCommandAsync());
            OpenShippingOrderDetailsCommand = new Command<int>(async (param) => await ExecuteOpenShippingOrderDetailsCommandAsync(param));

            CheckTerminal();

        }
        /// <summary>
        /// An ID of 1 or lower (0, 1 or negative) shows the error message; 2 or more hides it.
        /// </summary>
        public void CheckTerminal()
        {
            IsErrorMessageVisible = App.GlobalState.CurrentTerminalID <= 1;
        }
        async Task ExecuteLoadOrdersCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                int terminalID = App.GlobalState.CurrentTerminalID;
                // The window runs from six hours before to six hours after local midnight today,
                // so it covers 18:00 of the previous day to 06:00 today.
                DateTime startTime = DateTime.Today.AddHours(-6);
                DateTime endTime = DateTime.Today.AddHours(6);

                var orders = await DataStore.GetShippingOrderDepartingAsync(terminalID, startTime, endTime);

                // Clearing happens only after the fetch returns, so a fetch that throws leaves the
                // old list in place; the catch drops the exception and finally still releases
                // IsBusy.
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
                // An open transaction ID above zero means a transaction already exists; the prompt
                // then depends on whether the item has a real order ID.
                if (SelectedItem.OpenTerminalTransactionID > 0)
                {
                    //Needs confirmation if they want to join a transaction on an order, or join a transaction
                    if (orderID > 0)
                    {
                        answer = await Application.Current.MainPage.DisplayAlert(
                            "Confirm",
                            $"Do you want to join an existing transaction on shipping order: {orderID} ?",
                            "Yes",
                            "No");
                    }
                    else
                    {
                        // With an order ID of 0 or less, the transaction can only be reached by
                        // its own ID, so a yes navigates with transactionid and commitmode instead
                        // of orderid.
                        answer = await Application.Current.MainPage.DisplayAlert(
                            "Confirm",
                            $"Do you want to join an existing transaction: {SelectedItem.OpenTerminalTransactionID} ?",
                            "Yes",
                            "No");
                        if (answer)
                        {
                            // The enum interpolates as its member name and the boolean as True,
                            // giving a query ending in &commitmode=True.
                            await Shell.Current.GoToAsync(
                                $"{nameof(Views.TerminalCheckInPage)}?transactionid={SelectedItem.OpenTerminalTransactionID}" +
                                $"&category={TerminalTransactionCategory.TerminalDeparture}" +
                                $"&commitmode={true}");
                        }
                        // This return skips the shared clean-up below, so IsBusy and SelectedItem
                        // are reset here first.
                        IsBusy = false;
                        SelectedItem = null;
                        return;
                    }
                }
                else
                {
                    //Needs confirmation if they want to start a transaction on an order.
                    answer = await Application.Current.MainPage.DisplayAlert(
                        "Confirm",
                        $"Do you want to start a loading transaction on shipping order {orderID} ?",
                        "Yes",
                        "No");
                }
                // Both the join-by-order prompt and the start prompt end here: a yes opens
                // check-in by order ID alone, with no commitmode parameter.
                if (answer)
                {
                    await Shell.Current.GoToAsync($"{nameof(Views.TerminalCheckInPage)}?orderid={orderID}&category={TerminalTransactionCategory.TerminalDeparture}");
                }
                SelectedItem = null;
            }
            IsBusy = false;
        }
        /// <summary>
        /// Opens check-in with order ID 0 for a departure, in commit mode, without needing a
        /// selected item.
        /// </summary>
        async Task ExecuteCreateNewDepartureTranscationCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(Views.TerminalCheckInPage)}?orderid=0&category={TerminalTransactionCategory.TerminalDeparture}&commitmode={true}");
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
        async Task ExecuteOpenShippingOrderDetailsCommandAsync(int shippingOrderID)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(Views.ShippingOrderTabbedPage)}?orderid={shippingOrderID}");
            IsBusy = false;
        }
        /// <summary>
        /// If a load is already running, the inner call returns at once through its IsBusy guard,
        /// so this refresh ends without new data.
        /// </summary>
        async Task ExecuteRefreshOrdersCommand()
        {
            if (IsRefreshing)
                return;

            IsRefreshing = true;

            await ExecuteLoadOrdersCommandAsync();

            IsRefreshing = false;
        }
    }
}
