/*
 * Login screen bound to a LoginViewModel that, on each appearance, reloads the API endpoint from
 * App and clears errors. With no endpoint, it redirects once to the connection configuration page
 * and afterwards shows a message. Otherwise it tries a re-login and moves to the loading bays
 * page.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Set on the first automatic redirect, so a later appearance with no endpoint shows the
        /// error instead of redirecting again in a loop.
        /// </summary>
        bool isConfigurationPageVisited;
        LoginViewModel viewModel;

        public LoginPage()
        {
            InitializeComponent();

            viewModel = new LoginViewModel();

            BindingContext = viewModel;
        }

        private async void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            await NavigateToConfigurationPage();
        }

        async System.Threading.Tasks.Task NavigateToConfigurationPage()
        {
            // IsBusy stops repeated taps from starting a second navigation while one is pending.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            await Shell.Current.GoToAsync($"//{nameof(LoginPage)}/configureconnectionpage");

            IsBusy = false;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            viewModel.ApiEndpoint = App.ApiEndpoint;

            viewModel.ClearErrorMessage();

            viewModel.UpdateApiEndpointControls();

            if (string.IsNullOrWhiteSpace(viewModel.ApiEndpoint))
            {
                if (isConfigurationPageVisited)
                {
                    viewModel.ErrorMessage = "Missing Configuration! Tap on the Configure Connection link.";
                }
                else
                {
                    isConfigurationPageVisited = true;

                    await Shell.Current.GoToAsync($"//{nameof(LoginPage)}/configureconnectionpage");
                }

                return;
            }

            // The user stays on this page unless both the connectivity check and the re-login
            // succeed.
            if (await viewModel.IsConnectedToInternetAndReLoginSuccessful())
            {
                await Shell.Current.GoToAsync($"//{nameof(LoadingBaysPage)}");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            return true; //Do not allow to exit this page using the back button
        }
    }
}
