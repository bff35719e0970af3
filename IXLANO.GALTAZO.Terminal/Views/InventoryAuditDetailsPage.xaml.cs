/*
 * Shell navigation fills InventoryAuditID from the "auditid" query parameter, and each time the
 * page appears it passes that ID to its view model and runs the load command. The hardware back
 * button is routed to the page's BackButton command instead of the default navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [QueryProperty(nameof(InventoryAuditID), "auditid")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryAuditDetailsPage : ContentPage
    {
        //Properties
        public int InventoryAuditID { get; set; }

        // private fields
        private InventoryAuditDetailsViewModel m_ViewModel;
        bool isBusy = false;


        //public constructor
        public InventoryAuditDetailsPage()
        {
            InitializeComponent();

            m_ViewModel = new InventoryAuditDetailsViewModel();

            BindingContext = m_ViewModel;
        }


        //protected methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The query property can only be set after the constructor runs, so the ID is handed
            // over here.
            m_ViewModel.InventoryAuditID = InventoryAuditID;

            // Runs on every appearance, so returning to this page reloads the data.
            m_ViewModel.LoadDataCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // If the command cannot execute, the press is still consumed and the page stays open.
            if (BackButton.Command.CanExecute(BackButton.CommandParameter))
            {
                BackButton.Command.Execute(BackButton.CommandParameter);
            }

            // Return true to event handling so the system will not handle it for us
            return true;
        }
    }
}
