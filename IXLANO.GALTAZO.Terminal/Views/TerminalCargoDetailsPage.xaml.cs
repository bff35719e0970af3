/*
 * Shows the details of one cargo item. Shell navigation sets CargoID from the cargoid query
 * parameter, and each time the page appears it passes that ID to the view model and runs the view
 * model's load command. The view model is created once in the constructor and becomes the binding
 * context. Two font-icon toolbar items send taps to its photo-attachment and cargo-edit commands.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.Extensions;
using IXLANO.GALTAZO.Terminal.ViewModels;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty("CargoID", "cargoid")]
    public partial class TerminalCargoDetailsPage : ContentPage
    {
        private TerminalCargoDetailsViewModel m_ViewModel;
        public int CargoID { get; set; }

        public TerminalCargoDetailsPage()
        {
            InitializeComponent();

            m_ViewModel = new TerminalCargoDetailsViewModel();
            this.BindingContext = m_ViewModel;

            // Both items are added only when the page has no toolbar items yet, including any
            // declared in the XAML loaded above. If any already exist, neither item is added.
            if (this.ToolbarItems.Count == 0)
            {
                ToolbarItem ti_Photos = new ToolbarItem();

                ti_Photos.IconImageSource = new FontImageSource
                {
                    FontFamily = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>,
                    Glyph = "\uF030",
                    Size = 25
                };

                ti_Photos.Command = m_ViewModel.AddAttachementPhotoCommand;

                this.ToolbarItems.Add(ti_Photos);

                ToolbarItem ti_EditCargo = new ToolbarItem();

                ti_EditCargo.IconImageSource = new FontImageSource
                {
                    FontFamily = Application.Current.Resources["FontAwesomeSolid"] as OnPlatform<string>,
                    Glyph = "\uF044",
                    Size = 25
                };

                ti_EditCargo.Command = m_ViewModel.OpenCargoCreatePageCommand;

                this.ToolbarItems.Add(ti_EditCargo);
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The ID is copied here and not in the constructor because the query property can only
            // be set after construction. The load runs again each time the page reappears.
            m_ViewModel.CargoID = this.CargoID;
            m_ViewModel.LoadDataCommand.Execute(null);
        }
    }
}
