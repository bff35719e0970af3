/*
 * Lets the user enter an API endpoint and tests it before keeping it. The new address is put in
 * App.ApiEndpoint and the data store client is rebuilt from it; a server-time call then decides
 * the outcome, keeping the endpoint and going back on success, or putting back the old endpoint
 * and client on failure. ErrorMessage carries every failure to the page.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class ConfigureConnectionViewModel : BaseViewModel
    {
        private const string EmptyErrorMessage = " ";
        string m_ErrorMessage;
        string m_APIEndpoint;

        public string ErrorMessage
        {
            get => m_ErrorMessage;
            set => SetProperty(ref m_ErrorMessage, value);
        }
        public string APIEndpoint
        {
            get => m_APIEndpoint;
            set => SetProperty(ref m_APIEndpoint, value);
        }

        public ICommand SaveAndTestCommand { get; }
        public ICommand CancelCommand { get; }

        public ConfigureConnectionViewModel()
        {
            // The backing field is set without change notification, which is enough before any
            // binding reads the property.
            m_APIEndpoint = App.ApiEndpoint;
            ErrorMessage = EmptyErrorMessage;

            SaveAndTestCommand = new AsyncCommand(ExecuteSaveAndTestCommandAsync);
            CancelCommand = new AsyncCommand(ExecuteCancelCommandAsync);
        }

        private async Task ExecuteSaveAndTestCommandAsync()
        {
            if (IsBusy)
                return;
            ErrorMessage = EmptyErrorMessage;
            if (!string.IsNullOrWhiteSpace(m_APIEndpoint))
            {
                IsBusy = true;
                // The current terminal is cleared before the test and stays cleared whichever way
                // the test ends.
                App.GlobalState.ClearCurrentTerminal();
                var oldEndpoint = App.ApiEndpoint;
                try
                {
                    App.ApiEndpoint = m_APIEndpoint;

                    DataStore.BuildApiClient();
                    // Only a server time later than DateTime.MinValue counts as success; MinValue
                    // takes the failure branch.
                    if (await DataStore.GetServerTimeAsync() > DateTime.MinValue)
                    {
                        App.GlobalState.APIEndpoint = m_APIEndpoint;
                        await Application.Current.MainPage.DisplayAlert("SUCCESS", $"Connection to {APIEndpoint} Succeeded!", "OK");
                        // Subscribers to the ClearError message receive it from this view model
                        // before the page is closed.
                        MessagingCenter.Send(this, "ClearError");
                        await Shell.Current.GoToAsync("..");
                    }
                    else
                    {
                        App.ApiEndpoint = oldEndpoint;
                        DataStore.BuildApiClient();
                        ErrorMessage = "Connection Failed!";
                    }
                }
                catch (Exception ex)
                {
                    // If the call throws, the old endpoint and client are put back as well, and
                    // the message is shown.
                    App.ApiEndpoint = oldEndpoint;
                    DataStore.BuildApiClient();
                    ErrorMessage = ex.Message;
                }
                finally
                {
                    IsBusy = false;
                }
            }
            else
            {
                ErrorMessage = "Enter Endpoint Name!";
            }
        }

        private async Task ExecuteCancelCommandAsync()
        {
            ErrorMessage = EmptyErrorMessage;
            await Shell.Current.GoToAsync("..");
        }
    }
}
