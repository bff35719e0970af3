/*
 * Takes a shipping order ID from the "orderid" query, hands it to the view model and reloads data
 * whenever the page appears; hardware back runs the page's back button command.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [QueryProperty("ShippingOrderID", "orderid")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShippingOrderCompletedPage : ContentPage
    {
        private ShippingOrderCompletedViewModel m_ViewModel;

        public int ShippingOrderID { get; set; }

        public ShippingOrderCompletedPage()
        {
            InitializeComponent();

            this.m_ViewModel = new ShippingOrderCompletedViewModel();
            BindingContext = this.m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Copied here, not in the constructor, because the query property is set after
            // construction; it must precede the load.
            this.m_ViewModel.ShippingOrderID = ShippingOrderID;
            this.m_ViewModel.LoadDataCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            if (this.BackButton.Command.CanExecute(this.BackButton.CommandParameter))
            {
                this.BackButton.Command.Execute(this.BackButton.CommandParameter);
            }
            // Returns true even when the command can't run, so default back navigation never
            // happens.
            return true;
        }
    }
}
