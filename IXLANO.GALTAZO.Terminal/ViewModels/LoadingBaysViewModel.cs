/*
 * Lists a terminal's loading bays and the bookings for the chosen bay. It turns actions on a
 * booking into navigation to TerminalCheckInPage, arrival and departure time updates, or a phone
 * call to the driver. Bays come from App.GlobalState and bookings from DataStore, and both are
 * copied into observable collections the page binds to. Most commands share the IsBusy flag from
 * BaseViewModel and return at once while it is set, so a reload started during another command
 * does nothing; that is why several paths clear IsBusy before calling ExecuteUpdateDataCommand. A
 * booking with several shipping orders is finished in two steps: the scanner command fills
 * ShippingOrderPicker and stores the booking ID and category, and
 * ExecuteShippingOrderSelectedCommandAsync later reads them back.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class LoadingBaysViewModel : BaseViewModel
    {
        private TerminalLoadingBay m_SelectedLoadingBay;
        private TerminalBooking m_SelectedBooking;
        private ShippingOrderInfo m_SelectedOrder;
        private bool m_isRefreshing = false;
        private bool m_IsErrorMessageVisible = false;
        /// <summary>
        /// The picker control the scanner command fills when a booking has more than one shipping
        /// order. It must be assigned before that command runs, because it is used there without a
        /// null check.
        /// </summary>
        private Picker m_ShippingOrderPicker;
        /// <summary>
        /// Category and booking ID of the booking last opened with several shipping orders.
        /// ExecuteShippingOrderSelectedCommandAsync builds its navigation from these, so they must
        /// match the orders currently in the picker.
        /// </summary>
        private TerminalTransactionCategory category;
        private int bookingID;

        public TerminalLoadingBay SelectedLoadingBay
        {
            get => m_SelectedLoadingBay;
            set
            {
                // The equality check keeps a re-assignment of the same bay from starting another
                // booking fetch.
                if (value != m_SelectedLoadingBay)
                {
                    SetProperty(ref m_SelectedLoadingBay, value);
                    // Starts the booking reload without awaiting it. If IsBusy is already set, as
                    // it is during ExecuteLoadDataCommand, the reload returns at once and the
                    // caller must fetch the bookings itself.
                    ExecuteUpdateDataCommand();
                }                          
            }
        }

        public TerminalBooking SelectedBooking
        {
            get => m_SelectedBooking;
            set
            {
                SetProperty(ref m_SelectedBooking, value);
            }
        }

        public ShippingOrderInfo SelectedOrder
        {
            get => m_SelectedOrder;
            set
            {
                SetProperty(ref m_SelectedOrder, value);
            }
        }

        public bool IsRefreshing
        {
            get => m_isRefreshing;
            set => SetProperty(ref m_isRefreshing, value);
        }

        public bool IsErrorMessageVisible
        {
            get => m_IsErrorMessageVisible;
            set => SetProperty(ref m_IsErrorMessageVisible, value);
        }

        public Picker ShippingOrderPicker
        {
            get => m_ShippingOrderPicker;
            set => SetProperty(ref m_ShippingOrderPicker, value); 
        }

        public ObservableCollection<TerminalLoadingBay> TerminalLoadingBays { get; set; }
        public ObservableCollection<TerminalBooking> TerminalBookings { get; set; }
        public ObservableCollection<TerminalBooking> TerminalBookingsSource { get; set; }
        public Xamarin.Forms.Command LoadDataCommand { get; set; }
        public Xamarin.Forms.Command RefreshOrdersCommand { get; set; }
        public Xamarin.Forms.Command NavigateToSettingsCommand { get; set; }
        public Xamarin.Forms.Command<TerminalBooking> OpenScannerCommand { get; set; }
        public Xamarin.Forms.Command CreateNewDepartureTranscationCommand { get; set; }     
        public Xamarin.Forms.Command<int> TruckArrivalCommand { get; }
        public Xamarin.Forms.Command<int> TruckDepartureCommand { get; }
        public Xamarin.Forms.Command ShippingOrderSelectedCommand { get; }
        public Xamarin.Forms.Command<string> CallDriverCommand { get; }

        /// <summary>
        /// Each command wraps one private async method. CheckTerminal runs last, so the error
        /// message reflects the terminal stored when the view model is built.
        /// </summary>
        public LoadingBaysViewModel()
        {
            m_IsErrorMessageVisible = false;
            Title = "Terminal Bookings";
            TerminalLoadingBays = new ObservableCollection<TerminalLoadingBay>();
            TerminalBookings = new ObservableCollection<TerminalBooking>();
            TerminalBookingsSource = new ObservableCollection<TerminalBooking>();

            LoadDataCommand = new Xamarin.Forms.Command(async () => await ExecuteLoadDataCommand());   
            RefreshOrdersCommand = new Xamarin.Forms.Command(async () => await ExecuteRefreshOrdersCommand());
            NavigateToSettingsCommand = new Xamarin.Forms.Command(async () => await ExecuteNavigateToSettingsCommandAsync());
            CreateNewDepartureTranscationCommand = new Xamarin.Forms.Command(async () => await ExecuteCreateNewDepartureTranscationCommandAsync());
            OpenScannerCommand = new Xamarin.Forms.Command<TerminalBooking>(async (TerminalBooking param) => await ExecuteOpenScannerCommandAsync(param));
            TruckArrivalCommand = new Xamarin.Forms.Command<int>(async (param) => await ExecuteTruckArrivalCommandAsync(param));
            TruckDepartureCommand = new Xamarin.Forms.Command<int>(async (param) => await ExecuteTruckDepartureCommandAsync(param));
            ShippingOrderSelectedCommand = new Xamarin.Forms.Command(async () => await ExecuteShippingOrderSelectedCommandAsync());
            CallDriverCommand = new Xamarin.Forms.Command<string>(async (param) => await ExecuteCallDriverCommandAsync(param));
            CheckTerminal();
        }

        /// <summary>
        /// The message shows for a terminal ID of 1 or less and hides for anything higher; for
        /// example, ID 1 shows it and ID 5 hides it.
        /// </summary>
        public void CheckTerminal()
        {
            IsErrorMessageVisible = App.GlobalState.CurrentTerminalID <= 1;
        }

        /// <summary>
        /// Rebuilds the bay list from App.GlobalState and then the booking list from DataStore.
        /// Exceptions only go to the debug output, and the lists keep whatever was added before the
        /// failure.
        /// </summary>
        private async Task ExecuteLoadDataCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                var terminalID = App.GlobalState.CurrentTerminalID;
                var terminalLoadingBays = App.GlobalState.CurrentTerminalLoadingBays;
                // Saved before the list is cleared so the same bay can be re-selected by ID from
                // the fresh list. For example, an old selection with ID 3 and a new list of bays
                // 0, 3 and 5 selects the new bay 3 object.
                var currentLoadingBay = this.SelectedLoadingBay;

                TerminalLoadingBays.Clear();
                foreach (var loadingBay in terminalLoadingBays)
                {
                    TerminalLoadingBays.Add(loadingBay);
                    
                    if (currentLoadingBay?.ID == loadingBay.ID)
                    {
                        SelectedLoadingBay = loadingBay;
                    }
                }

                // The fallback to bay ID 0 runs only when nothing was selected before; an old
                // selection whose ID is missing from the new list stays selected. If no bay has ID
                // 0 either, the selection stays null and the whole terminal's bookings are
                // fetched.
                if (this.SelectedLoadingBay == null)
                {
                    this.SelectedLoadingBay = terminalLoadingBays.FirstOrDefault(x => x.ID == 0);
                }

                TerminalBookings.Clear();
                // Bookings are fetched only for a real terminal ID (1 is the default, empty
                // terminal); otherwise the list stays empty.
                if (terminalID > 1)
                {
                    IEnumerable<TerminalBooking> filteredBookings;
                    // Selecting a bay in the loop above triggered ExecuteUpdateDataCommand, which
                    // returned at once because IsBusy is set. The bookings are therefore fetched
                    // here, with the same bay filter.
                    if (this.SelectedLoadingBay != null)
                    {
                        filteredBookings = await DataStore.GetTerminalBookingsAsync(terminalID, this.SelectedLoadingBay.ID);
                    }
                    else
                    {
                        filteredBookings = await DataStore.GetTerminalBookingsAsync(terminalID);
                    }
                    TerminalBookings.Clear();
                    foreach (var terminalBooking in filteredBookings)
                    {
                        TerminalBookings.Add(terminalBooking);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Reloads only the bookings, for the current bay or for the whole terminal when no bay is
        /// selected. The list is cleared only after the fetch returns. Unlike
        /// ExecuteLoadDataCommand, it does not check the terminal ID.
        /// </summary>
        private async Task ExecuteUpdateDataCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                var terminalID = App.GlobalState.CurrentTerminalID;
                IEnumerable<TerminalBooking> filteredBookings;

                if(this.SelectedLoadingBay != null)
                {
                    filteredBookings = await DataStore.GetTerminalBookingsAsync(terminalID, this.SelectedLoadingBay.ID);
                }
                else
                {
                    filteredBookings = await DataStore.GetTerminalBookingsAsync(terminalID);
                }
                TerminalBookings.Clear();
                foreach (var terminalBooking in filteredBookings)
                {
                    TerminalBookings.Add(terminalBooking);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Ignores a null booking and refuses a completed one, then fetches the booking's shipping
        /// orders and maps its type to a transaction category. With several orders it hands over to
        /// the picker; with one it asks for confirmation and navigates. Any exception is shown to
        /// the user as an alert with its message.
        /// </summary>
        private async Task ExecuteOpenScannerCommandAsync(TerminalBooking param)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                if (param != null)
                {
                    if(param.ResourceAllocationStatus == ResourceAllocationStatus.Completed)
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", "Booking already Completed!", "Ok");
                        IsBusy = false;
                        return;
                    }

                    // The list copy is never null (no answer counts as no orders), so the check below
                    // only matters for an empty result.
                    var ShippingOrderList = new List<ShippingOrderInfo>(await DataStore.GetTerminalBookingShippingOrdersAsync(param.ID) ?? Enumerable.Empty<ShippingOrderInfo>());
                    if (ShippingOrderList != null && ShippingOrderList.Any())
                    {
                        int orderID = 0;

                        // TerminalEntry maps to an entry transaction and TerminalDeparture to a
                        // departure one; any other type is refused.
                        if (param.ResourceAllocationType == ResourceAllocationType.TerminalEntry)
                        {
                            category = TerminalTransactionCategory.TerminalEntry;
                        }
                        else if (param.ResourceAllocationType == ResourceAllocationType.TerminalDeparture)
                        {
                            category = TerminalTransactionCategory.TerminalDeparture;
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", "Unknown Booking Type!", "Ok");
                            IsBusy = false;
                            return;
                        }

                        // With several orders, the flow continues in
                        // ExecuteShippingOrderSelectedCommandAsync once the user picks one. The
                        // booking ID is kept in a field because the picker only holds the orders.
                        if (ShippingOrderList.Count > 1)
                        {
                            bookingID = param.ID;
                            ShippingOrderPicker.ItemsSource = ShippingOrderList;
                            ShippingOrderPicker.Title = "Choose a Shipping Order";
                            ShippingOrderPicker.Focus();
                        }
                        else
                        {
                            // Example: booking 42 of type TerminalEntry with the single order 7
                            // navigates to
                            // TerminalCheckInPage?orderid=7&category=TerminalEntry&resourceid=42,
                            // since the enum value is written by its name.
                            orderID = ShippingOrderList.First().ID;

                            bool confirm = await Application.Current.MainPage.DisplayAlert("Confirm", $"Do you want to start a loading transaction for Booking {param.ID} on shipping order {orderID} ?", "Yes", "No");
                            if (confirm)
                            {
                                await Shell.Current.GoToAsync($"{nameof(TerminalCheckInPage)}?orderid={orderID}&category={category}&resourceid={param.ID}");
                            }
                        }
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", "Selected Booking has no shipping orders!", "Ok");
                    }
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Ok");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Opens the check-in page for a departure with no order (orderid=0). The bool is written
        /// as "True", so the query carries commitmode=True.
        /// </summary>
        private async Task ExecuteCreateNewDepartureTranscationCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            await Shell.Current.GoToAsync($"{nameof(TerminalCheckInPage)}?orderid=0&category={TerminalTransactionCategory.TerminalDeparture}&commitmode={true}");
            IsBusy = false;
        }

        private async Task ExecuteNavigateToSettingsCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // The leading // makes this an absolute Shell route, which replaces the navigation
            // stack instead of pushing the settings page onto it.
            await Shell.Current.GoToAsync($"//{nameof(SettingsPage)}");

            IsBusy = false;
        }
 
        /// <summary>
        /// After confirmation, stores the current local time as the booking's actual arrival
        /// through DataStore and reports the outcome in a short toast. Success reloads directly and
        /// returns; declining the prompt or a failed update both end in
        /// ExecuteRefreshOrdersCommand.
        /// </summary>
        private async Task ExecuteTruckArrivalCommandAsync(int bookingID)
        {
            if (IsBusy)
                return;

            IsBusy = true;

            bool confirm = await Application.Current.MainPage.DisplayAlert("Confirm", $"Do you want to set the actual vehicle arrival time on booking {bookingID}?", "Yes", "No");
            if (confirm)
            {
                // SpecifyKind keeps the local clock reading but marks it Unspecified, so the value
                // no longer carries the Local kind.
                DateTime actualArrival = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                bool isTimeSet = false;
                try
                {
                    isTimeSet = await DataStore.PatchBookingVehicleArrival(bookingID, actualArrival);
                }
                catch (Exception ex)
                {
                    // A call that fails counts as not set, and the failure toast below says so.
                    Debug.WriteLine(ex);
                }
                if (isTimeSet)
                {
                    DependencyService.Get<IMessageService>().ShortAlert("Actual Arrival Time Set!");
                    // IsBusy must be cleared first, since ExecuteUpdateDataCommand returns without
                    // fetching while it is set.
                    IsBusy = false;
                    await ExecuteUpdateDataCommand();
                    return;
                }
                else
                {
                    DependencyService.Get<IMessageService>().ShortAlert("Failed To Set Actual Arrival Time");
                }
            }
            IsBusy = false;
            // Also reached when the user declines. IsBusy is cleared just before because the
            // refresh goes through ExecuteUpdateDataCommand.
            await ExecuteRefreshOrdersCommand();
        }

        /// <summary>
        /// Follows the same flow as the arrival command but uses the departure call. Declining or a
        /// failed update ends here without any reload.
        /// </summary>
        private async Task ExecuteTruckDepartureCommandAsync(int bookingID)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            bool confirm = await Application.Current.MainPage.DisplayAlert("Confirm", $"Do you want to set the actual vehicle departure time on booking {bookingID}?", "Yes", "No");
            if (confirm)
            {
                DateTime actualDeparture = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                bool isTimeSet = false;
                try
                {
                    isTimeSet = await DataStore.PatchBookingVehicleDeparture(bookingID, actualDeparture);
                }
                catch (Exception ex)
                {
                    // A call that fails counts as not set, and the failure toast below says so.
                    Debug.WriteLine(ex);
                }
                if (isTimeSet)
                {
                    DependencyService.Get<IMessageService>().ShortAlert("Actual Departure Time Set!");
                    // Cleared before the reload for the same reason as in the arrival command.
                    IsBusy = false;
                    await ExecuteUpdateDataCommand();
                }
                else
                {
                    DependencyService.Get<IMessageService>().ShortAlert("Failed To Set Actual Departure Time");
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Hands the number to the platform dialer and turns each failure into an alert instead of
        /// letting it escape the command. IsBusy is reset after the try, so every branch clears it.
        /// </summary>
        async Task ExecuteCallDriverCommandAsync(string DriverMobile)
        {
            if (IsBusy) return;

            IsBusy = true;

            try
            {
                PhoneDialer.Open(DriverMobile);
            }
            catch (ArgumentNullException Ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Mobile number is incorrect", "OK");
            }
            catch (FeatureNotSupportedException ex)
            {
                // Phone Dialer is not supported on this device.
                await Application.Current.MainPage.DisplayAlert("Error", "Phone dialing not supported on this device", "OK");
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "An Error has occured", "OK");

            }
            IsBusy = false;
        }

        /// <summary>
        /// Second step of the several-orders flow, using the bookingID and category stored by
        /// ExecuteOpenScannerCommandAsync. It has no IsBusy guard and does nothing while no order
        /// is selected.
        /// </summary>
        async Task ExecuteShippingOrderSelectedCommandAsync()
        {
            if(m_SelectedOrder != null)
            {
                bool confirm = await Application.Current.MainPage.DisplayAlert("Confirm", $"Do you want to start a loading transaction for Booking {bookingID} on shipping order {m_SelectedOrder.ID} ?", "Yes", "No");
                if (confirm)
                {
                    await Shell.Current.GoToAsync($"{nameof(TerminalCheckInPage)}?orderid={m_SelectedOrder.ID}&category={category}&resourceid={bookingID}");
                }
                else
                {
                    // Declining clears the picker's selection and reopens it so the user can
                    // choose again.
                    ShippingOrderPicker.SelectedIndex = -1;
                    ShippingOrderPicker.Focus();
                }
                // Reset in both cases, so a later call does nothing until a new order is chosen.
                SelectedOrder = null;
            }
        }

        /// <summary>
        /// Guarded by IsRefreshing rather than IsBusy, so it can start while another command holds
        /// IsBusy. In that case the reload inside returns at once and the refresh indicator is
        /// simply turned off again.
        /// </summary>
        private async Task ExecuteRefreshOrdersCommand()
        {
            if (IsRefreshing)
                return;

            IsRefreshing = true;

            await ExecuteUpdateDataCommand();

            IsRefreshing = false;
        }



    }
}
