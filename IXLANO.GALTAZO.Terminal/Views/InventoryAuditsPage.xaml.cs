using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryAuditsPage : ContentPage
    {
        /// <summary>
        /// Kept so OnAppearing can run the same load command on the view model that the page is
        /// bound to.
        /// </summary>
        InventoryAuditsViewModel m_ViewModel;

        public InventoryAuditsPage()
        {
            InitializeComponent();

            m_ViewModel = new InventoryAuditsViewModel();

            this.BindingContext = m_ViewModel;

            // Starts loading audits as soon as the page is built, before it is shown.
            m_ViewModel.LoadInventoryAuditsCommand.Execute(null);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs the load again every time the page comes on screen.
            m_ViewModel.LoadInventoryAuditsCommand.Execute(null);
        }
    }
}
