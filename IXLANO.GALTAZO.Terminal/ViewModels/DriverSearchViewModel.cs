/*
 * Finds a truck by a typed name or by text read from a photo, shows the truck's company and active
 * drivers, and then asks the server to generate a delivery shipping order for it. A successful
 * search stores the company and vehicle IDs in fields that the order request reads later, and
 * until a search succeeds both are 0. Choosing a driver and proceeding without one both go through
 * ExecuteSelectDriverCommand, which on success navigates to the completed page with the new order
 * ID. The IsBusy flag keeps the back and select commands from running twice at once.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Models;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class DriverSearchViewModel : BaseViewModel
    {
        private string m_TruckSearch;
        private string m_TruckSearchResultMessage;

        /// <summary>
        /// Set only by a successful search. A failed search leaves the values from the previous hit
        /// in place.
        /// </summary>
        private int m_CompanyID;
        private int m_VehicleID;
        /// <summary>
        /// Sent as TerminalDepartureShippingOrderID in the order request. Nothing in this class
        /// assigns it, so whatever it holds when a driver is selected is what gets sent.
        /// </summary>
        public int m_ShippingOrderID;

        private string m_CompanyName;
        private bool m_IsTruckSelected;

        private Person m_SelectedItem;

        public string TruckSearch
        {
            get { return m_TruckSearch; }
            set { SetProperty(ref m_TruckSearch, value); }
        }

        public string TruckSearchResultMessage
        {
            get { return m_TruckSearchResultMessage; }
            set { SetProperty(ref m_TruckSearchResultMessage, value); }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { SetProperty(ref m_CompanyName, value); }
        }

        public bool IsTruckSelected
        {
            get { return m_IsTruckSelected; }
            set { SetProperty(ref m_IsTruckSelected, value); }
        }

        public Person SelectedItem
        {
            get { return m_SelectedItem; }
            set { SetProperty(ref m_SelectedItem, value); }
        }

        public ObservableCollection<Person> Drivers { get; set; }
        public ICommand GoBackCommand { get; }
        public ICommand SearchTruckCommand { get; }
        public ICommand SelectDriverCommand { get; }
        public ICommand ProceedWithoutDriverCommand { get; }

        public DriverSearchViewModel()
        {
            m_IsTruckSelected = false;
            m_TruckSearchResultMessage = string.Empty;
            m_TruckSearch = string.Empty;
            Drivers = new ObservableCollection<Person>();
            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            SearchTruckCommand = new Command(async () => await ExecuteSearchTruckCommand());
            SelectDriverCommand = new Command(async () => await ExecuteSelectDriverCommand(false));
            ProceedWithoutDriverCommand = new Command(async () => await ExecuteSelectDriverCommand(true));
        }

        async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            // Declining only releases IsBusy. Confirming pops the whole navigation stack back to
            // its root page.
            bool confirm = await Application.Current.MainPage.DisplayAlert("Cancel", "Skip creating delivery order for the hauler?", "Yes", "No");

            if (!confirm)
            {
                IsBusy = false;
                return;
            }
            await Shell.Current.Navigation.PopToRootAsync();
            IsBusy = false;
        }

        async Task ExecuteSearchTruckCommand()
        {
            SearchTruckRequest request = new SearchTruckRequest() { Name = TruckSearch };
            SearchVehicleResponse response = await DataStore.SearchTruckAsync(request);

            // The null-conditional comparison is false for a null response as well as for an ID of
            // 0 or less, so both cases end in the not-found branch.
            if (response?.ID > 0)
            {
               TruckSearchResultMessage = "Truck found: " + response.Name;
               this.CompanyName = response.CompanyName;
                m_CompanyID = response.CompanyID;
                m_VehicleID = response.ID;
                this.IsTruckSelected = true;
                // The list is cleared first so drivers of a previously found truck don't stay
                // mixed into it.
                Drivers.Clear();
                foreach (Person driver in response.ActiveDrivers)
                {
                    Drivers.Add(driver);
                }

            } else
            {
                // Drivers, CompanyName and the stored IDs are not reset here; only the message and
                // IsTruckSelected change.
                TruckSearchResultMessage = "No truck found!";
                this.IsTruckSelected = false;
            }

        }

        /// <summary>
        /// proceedWithoutDriver true skips driver selection, so DriverPersonID stays unset in the
        /// request.
        /// </summary>
        async Task ExecuteSelectDriverCommand(bool proceedWithoutDriver = false)
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // The request is built before any prompt, using the IDs from the last successful
            // search.
            TerminalDepartureGenerateShippingOrderRequest terminalDepartureGenerateShippingOrderRequest = new TerminalDepartureGenerateShippingOrderRequest()
            {
                CompanyID = m_CompanyID,
                TruckVehicleID = m_VehicleID,
                TerminalDepartureShippingOrderID = m_ShippingOrderID
            };

            if (!proceedWithoutDriver)
            {
                // With nothing selected the command ends silently, with no prompt and no server
                // call.
                if (SelectedItem == null)
                {
                    IsBusy = false;
                    return; 
                }

                bool confirm = await Application.Current.MainPage.DisplayAlert("Confirm",
                    $"Do you want to select {this.SelectedItem.FullName} as a driver?",
                    "Yes", "No");

                if (confirm)
                {
                    terminalDepartureGenerateShippingOrderRequest.DriverPersonID = this.SelectedItem.ID;

                } else
                {
                    // Declining clears the selection and returns before the server call.
                    SelectedItem = null;
                    IsBusy = false;
                    return;
                }
            }

            // A positive return is treated as the new order ID, so 1234 navigates to
            // ShippingOrderCompletedPage?orderid=1234, while zero or less shows an error. Both
            // branches clear the selection.
            var shippingOrderid = await DataStore.GenerateDeliveryShippingOrder(terminalDepartureGenerateShippingOrderRequest);
            if (shippingOrderid > 0)
            {
                SelectedItem = null;
                await Shell.Current.GoToAsync($"ShippingOrderCompletedPage?orderid={shippingOrderid}");
            } else
            {
                SelectedItem = null;
                await Application.Current.MainPage.DisplayAlert("Error",
                    "Failed creating a delivery shipping order",
                    "Ok");
            }

            IsBusy = false;
        }
        public async Task DetectTextFromPicture(string path)
        {
            // The recognizer is resolved from DependencyService as a global instance on each call,
            // and its text result is used unchanged as the truck name.
            var mlKitService = DependencyService.Get<IMLKitService>(DependencyFetchTarget.GlobalInstance);
            string text = await mlKitService.AnalyzeFromFile(path);
            SearchTruckRequest request = new SearchTruckRequest() { Name = text };
            // From here on, the handling matches ExecuteSearchTruckCommand. The recognized text is
            // not written into TruckSearch.
            SearchVehicleResponse response = await DataStore.SearchTruckAsync(request);

            if (response?.ID > 0)
            {
                TruckSearchResultMessage = "Truck found: " + response.Name;
                this.CompanyName = response.CompanyName;
                m_CompanyID = response.CompanyID;
                m_VehicleID = response.ID;
                this.IsTruckSelected = true;
                Drivers.Clear();
                foreach (Person driver in response.ActiveDrivers)
                {
                    Drivers.Add(driver);
                }

            }
            else
            {
                // Appends the searched text, so a reading of AB 123 gives "No truck found! (AB
                // 123)".
                TruckSearchResultMessage = "No truck found! (" + request.Name + ")";
                this.IsTruckSelected = false;
            }
        }
    }
}
