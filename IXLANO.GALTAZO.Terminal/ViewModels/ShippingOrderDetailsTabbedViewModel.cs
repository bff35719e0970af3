/*
 * Loads one terminal shipping order by order ID and optional transaction ID. It exposes the order
 * as a flat Shipments list and as Packages grouped by shipment, with a header per group.
 * ShippingOrderID, and TransactionID if needed, must be set before LoadDataCommand or
 * RefreshOrdersCommand runs. The constructor also shows an error message when the current terminal
 * ID is 1 or less. The other commands navigate to settings or to the check-in page for a new
 * terminal entry.
 */
using IXLANO.GALTAZO.Terminal.Views;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class ShippingOrderDetailsTabbedViewModel : BaseViewModel
    {
        #region Private Variables

        TerminalShippingOrder m_ShippingOrder;
        int m_ShippingOrderID;
        int m_TransactionID;
        bool m_isRefreshing;
        bool m_IsErrorMessageVisible;

        #endregion

        #region Propertiess

        public TerminalShippingOrder ShippingOrder
        {
            get { return m_ShippingOrder; }
            set { SetProperty(ref m_ShippingOrder, value); }
        }

        public int ShippingOrderID
        {
            get
            {
                return m_ShippingOrderID;
            }
            set
            {
                SetProperty(ref m_ShippingOrderID, value);
            }
        }

        public int TransactionID
        {
            get
            {
                return m_TransactionID;
            }
            set
            {
                SetProperty(ref m_TransactionID, value);
            }
        }

        public bool IsRefreshing
        {
            get { return m_isRefreshing; }
            set { SetProperty(ref m_isRefreshing, value); }
        }

        public bool IsErrorMessageVisible
        {
            get { return m_IsErrorMessageVisible; }
            set { SetProperty(ref m_IsErrorMessageVisible, value); }
        }

        /// <summary>
        /// Both lists are created once in the constructor and then filled in place, so bindings
        /// keep the same instances. Their setters raise no change.
        /// </summary>
        public ObservableCollection<ShippingOrderShipment> Shipments { get; set; }
        public ObservableCollection<ShipmentPackageGroup> Packages { get; set; }

        #endregion

        #region Commands

        public Command LoadDataCommand { get; set; }
        public Command RefreshOrdersCommand { get; set; }
        public Command NavigateToSettingsCommand { get; set; }
        public Command SetTitleCommand { get; set; }
        public Command CreateNewArrivalTranscationCommand { get; set; }

        #endregion

        public ShippingOrderDetailsTabbedViewModel()
        {
            m_IsErrorMessageVisible = false;
            Title = "Order Details";

            Shipments = new ObservableCollection<ShippingOrderShipment>();
            Packages = new ObservableCollection<ShipmentPackageGroup>();

            IsRefreshing = false;

            LoadDataCommand = new Command(async () => await ExecuteLoadDataCommandAsync());
            RefreshOrdersCommand = new Command(async () => await ExecuteRefreshOrdersCommandAsync());
            NavigateToSettingsCommand = new Command(async () => await ExecuteNavigateToSettingsCommandAsync());
            SetTitleCommand = new Command(async () => await ExecuteSetTitleCommandAsync());
            CreateNewArrivalTranscationCommand = new Command(async () => await ExecuteCreateNewArrivalTranscationCommandAsync());

            // Runs only once, at construction. A terminal change after that is not reflected
            // unless CheckTerminal is called again.
            CheckTerminal();
        }

        #region Methods

        public void CheckTerminal()
        {
            // Terminal IDs 1, 0 and any negative value show the error message; 2 and above hide
            // it.
            if (App.GlobalState.CurrentTerminalID <= 1)
            {
                IsErrorMessageVisible = true;
                return;
            }

            IsErrorMessageVisible = false;
        }

        private async Task ExecuteLoadDataCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                TerminalShippingOrder shippingOrder = null;

                // A TransactionID of 0 or below is sent as 0, so a value of -3 loads the same way
                // as 0.
                if (m_TransactionID > 0)
                {
                    shippingOrder = await DataStore.GetTerminalShippingOrder(m_ShippingOrderID, m_TransactionID);
                }
                else
                {
                    shippingOrder = await DataStore.GetTerminalShippingOrder(m_ShippingOrderID, 0);
                }

                // The lists are cleared before the null check. A null result therefore leaves them
                // empty, while ShippingOrder and Title keep their previous values.
                Packages.Clear();
                Shipments.Clear();

                if (shippingOrder != null)
                {
                    ShippingOrder = shippingOrder;
                    Title = string.Format("Order {0} Details", m_ShippingOrder.ID);

                    foreach (ShippingOrderShipment item in shippingOrder.ShippingOrderShipments)
                    {
                        Shipments.Add(item);

                        // Each shipment's packages are gathered into a new collection, which
                        // becomes the items of that shipment's group.
                        ObservableCollection<ShipmentPackage> packages = new ObservableCollection<ShipmentPackage>();

                        foreach (ShipmentPackage package in item.ShipmentPackages)
                        {
                            packages.Add(package);
                        }

                        // A shipment with no packages still appears in Shipments but gets no group
                        // in Packages.
                        if (packages.Count>0)
                        {
                            // Header example: ShipmentID 17 gives "Shipment 17", along with the
                            // consignor and consignee company names; a shipment without details or
                            // an address gets an empty name.
                            Packages.Add(new ShipmentPackageGroup(string.Format("Shipment {0}", item.ShipmentID), item.ShipmentDetails?.ConsignorAddress?.CompanyName, item.ShipmentDetails?.ConsigneeAddress?.CompanyName, packages));
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // Any load error ends the load with its message. The finally block still clears
                // IsBusy, and the lists keep whatever was added before the error.
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task ExecuteSetTitleCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            Title = "Different Title";
            IsBusy = false;
        }

        private async Task ExecuteNavigateToSettingsCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // The "//" prefix makes this an absolute Shell route to the settings page.
            await Shell.Current.GoToAsync("//SettingsPage");
            IsBusy = false;
        }

        private async Task ExecuteRefreshOrdersCommandAsync()
        {
            // This guard is separate from IsBusy. If a load is already running, the inner call
            // returns at once and the refresh ends without new data.
            if (IsRefreshing)
                return;

            IsRefreshing = true;
            await ExecuteLoadDataCommandAsync();
            IsRefreshing = false;
        }

        private async Task ExecuteCreateNewArrivalTranscationCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // The route is, for example, "TerminalCheckInPage?orderid=0&category=TerminalEntry", since
            // the enum value is formatted by its name.
            await Shell.Current.GoToAsync(string.Format("{0}?orderid={1}&category={2}", nameof(TerminalCheckInPage), 0, TerminalTransactionCategory.TerminalEntry));

            IsBusy = false;            
        }

        #endregion
    }

    /// <summary>
    /// A collection of one shipment's packages with the header fields shown for that group. The
    /// load command adds one group per shipment that has packages.
    /// </summary>
    public class ShipmentPackageGroup : ObservableCollection<ShipmentPackage>
    {
        public string Name { get; private set; }
        public string ConsignorComapnyName { get; private set; }
        public string ConsigneeComapnyName { get; private set; }

        public ShipmentPackageGroup(string name, string consignor, string consignee, ObservableCollection<ShipmentPackage> package) : base(package)
        {
            Name = name;
            ConsignorComapnyName = consignor;
            ConsigneeComapnyName = consignee;
        }
    }
}
