using Xamarin.Forms.Xaml;
using IXLANO.GALTAZO.Terminal.ViewModels;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// One view model per page instance; it is the BindingContext, so every XAML binding reads
        /// this object.
        /// </summary>
        SettingsViewModel m_ViewModel;

        public SettingsPage()
        {
            InitializeComponent();

            m_ViewModel = new SettingsViewModel();
            BindingContext = m_ViewModel;
        }

        /// <summary>
        /// Runs on every appearance, so the terminal list reloads each time the page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            //
            // Give ConnectionView a chance to update controls like calling
            // part options etc.
            //
            m_ViewModel.UpdateCurrentUserControls();
            //
            // Load the terminal picker with current user terminals
            //
            m_ViewModel.LoadTerminalsCommand.Execute(null);
        }
    }
}
