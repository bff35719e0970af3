/*
 * Shows a shipping order as a tabbed page whose two tabs share one view model; the order and
 * transaction ids arrive as navigation query values and are passed to the view model on each
 * appearance before data loads.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [QueryProperty(nameof(OrderID), "orderid")]
    [QueryProperty(nameof(TransactionID), "transactionid")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShippingOrderTabbedPage : TabbedPage
    {
        ShippingOrderDetailsTabbedViewModel m_ViewModel;
        public int OrderID { get; set; }
        public int TransactionID { get; set; }

        public ShippingOrderTabbedPage()
        {
            InitializeComponent();
            m_ViewModel = new ShippingOrderDetailsTabbedViewModel();
            BindingContext = m_ViewModel;
            // Both tabs get the same instance, so they show one shared state.
            shipmentTabPage.BindingContext = BindingContext;
            packageTabPage.BindingContext = BindingContext;

            m_ViewModel.CheckTerminal();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            m_ViewModel.ShippingOrderID = OrderID;
            // A missing transaction id leaves 0, which keeps the view model's current value.
            if (TransactionID > 0)
            {
                m_ViewModel.TransactionID = TransactionID;
            }

            // Runs on every appearance, so returning to the page reloads the data.
            m_ViewModel.LoadDataCommand.Execute(null);
        }
    }
}
