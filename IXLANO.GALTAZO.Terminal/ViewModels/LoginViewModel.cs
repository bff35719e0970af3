/*
 * Logs the user in through DataStore with the entered username and password, records the result in
 * App.GlobalState and navigates to LoadingBaysPage on success. Editing the username, password or
 * API endpoint marks the credentials invalid, which in turn blanks the error message. A second
 * path re-authenticates with the stored API credentials without user input. Both paths refresh the
 * current terminal's loading bays and storage zones on a separate thread.
 */
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Views;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using System.Windows.Input;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// A single space stands for "no message"; ExecuteLogInCommandAsync treats it the same as a
        /// null or empty string.
        /// </summary>
        const string EmptyErrorMessage = " ";
        private bool m_AreCredentialsValid;
        private string m_ErrorMessage = EmptyErrorMessage;
        private string m_Username;
        private string m_Password;


        /// <summary>
        /// Setting it also clears the error message.
        /// </summary>
        public bool AreCredentialsValid
        {
            get { return m_AreCredentialsValid; }
            set { ErrorMessage = EmptyErrorMessage; SetProperty(ref m_AreCredentialsValid, value); }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { SetProperty(ref m_ErrorMessage, value); }
        }
        
        public string Username
        {
            get => m_Username;
            set { AreCredentialsValid = false; SetProperty(ref m_Username, value); } 
        }
        
        public string Password
        { 
            get => m_Password; 
            set { AreCredentialsValid = false; SetProperty(ref m_Password, value); }
        }

        public string ApiEndpoint
        {
            get => App.ApiEndpoint;
            // SetProperty takes App.ApiEndpoint by ref, so the new value is written straight into
            // that field.
            set { AreCredentialsValid = false; SetProperty(ref App.ApiEndpoint, value); }
        }

        public ICommand LogInCommand { get; }

        public LoginViewModel()
        {
            Title = "Login";

            LogInCommand = new AsyncCommand(ExecuteLogInCommandAsync);
            // Another view model can have the error text cleared by sending "ClearError".
            MessagingCenter.Subscribe<ConfigureConnectionViewModel>(this, "ClearError", _ =>
            {
                ClearErrorMessage();
            });
        }

        /// <summary>
        /// App.ApiEndpoint can change without passing through this setter; raising the change makes
        /// bound controls read it again.
        /// </summary>
        public void UpdateApiEndpointControls()
        {
            OnPropertyChanged(nameof(ApiEndpoint));
        }
        public void ClearErrorMessage()
        {
            ErrorMessage = EmptyErrorMessage;
        }
        private async Task ExecuteLogInCommandAsync()
        {
            if (IsBusy) return;

            ErrorMessage = EmptyErrorMessage;
            IsBusy = true;

            try
            {
                (bool AreCredentialsValid, string ErrorMessage) result = await AuthenticateUser(this.Username, this.Password);
                // Order matters: setting AreCredentialsValid blanks ErrorMessage, so the result's
                // message must be assigned after it. On success, AuthenticateUser has already
                // cleared Username and Password, which set the flag to false, and this line sets
                // it back to true.
                AreCredentialsValid = result.AreCredentialsValid;
                ErrorMessage = result.ErrorMessage;
                App.GlobalState.IsUserLoggedIn = AreCredentialsValid;

                if (AreCredentialsValid)
                {
                    ErrorMessage = EmptyErrorMessage;
                    await Shell.Current.GoToAsync($"//{nameof(LoadingBaysPage)}");
                }
                else if(string.IsNullOrEmpty(ErrorMessage) || ErrorMessage == EmptyErrorMessage)
                {
                    ErrorMessage = "Credentials are invalid!";
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns a pair instead of throwing. A missing username or no connectivity is refused
        /// before DataStore is called, and any exception becomes (false, its message). Only the
        /// username is checked for emptiness; the password is passed on as given.
        /// </summary>
        private async Task<(bool AreCredentialsValid, string ErrorMessage)> AuthenticateUser(string username, string password)
        {

            try
            {
                if (string.IsNullOrEmpty(username))
                {
                    return (false, "Missing credentials");
                }

                if (!App.IsConnectedToInternet())
                {
                    return (false, "No internet connection");
                }
                
                User user = await DataStore.Authenticate(username, password);
                if (user != null)
                {
                    App.GlobalState.CurrentUser = user;

                    // Terminal details are loaded without being awaited, so the result returns
                    // while they may still be fetched.
                    var thrd = new Thread(async () => await UpdateTerminalDetails());
                    thrd.Start();

                    Username = string.Empty;
                    Password = string.Empty;

                    return (true, string.Empty);
                }
                else
                {
                    return (false, "Invalid Credentials");
                }
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }
        /// <summary>
        /// Returns false without touching state when offline. When online but the re-login fails,
        /// the user is marked logged out and the session key is emptied.
        /// </summary>
        public async Task<bool> IsConnectedToInternetAndReLoginSuccessful()
        {
            if (App.IsConnectedToInternet())
            {
                bool reloginSuccessful = await IsRelogonSuccessful();
                if (reloginSuccessful)
                {
                    return true;
                }
                else
                {
                    App.GlobalState.IsUserLoggedIn = false;
                    App.GlobalState.APISessionKey = string.Empty;
                }
            }
            return false;
        }

        /// <summary>
        /// Re-authenticates with the stored API user name and password, and only when both the user
        /// name and the endpoint are non-blank. Task.Run(...).Result blocks the calling thread
        /// until authentication ends. Any exception, including one wrapped by Result, simply yields
        /// false.
        /// </summary>
        public async Task<bool> IsRelogonSuccessful()
        {
            string userName = App.GlobalState.APIUserName;
            if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(ApiEndpoint))
            {
                string password = App.GlobalState.APIPassword;

                IDataStore dataStore = DependencyService.Get<IDataStore>();
                try
                {
                    User user = Task.Run(() => dataStore.Authenticate(userName, password)).Result;
                    if (user != null)
                    {
                        App.GlobalState.CurrentUser = user;

                        var thrd = new Thread(async () => await UpdateTerminalDetails());
                        thrd.Start();

                        App.GlobalState.CurrentUser = user;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Ignore
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes the stored terminal's loading bays and storage zones from DataStore. If the
        /// terminal is no longer among the user's terminals, it falls back to terminal 1, which
        /// LoadingBaysViewModel treats as no terminal: the error message shows and no bookings are
        /// fetched. A terminal ID of 0 or less skips the fetch.
        /// </summary>
        private async Task UpdateTerminalDetails()
        {
            int terminalID = App.GlobalState.CurrentTerminalID;

            if (terminalID > 0)
            {
                try
                {
                    var terminals = await DependencyService.Get<IDataStore>().GetMyTerminalsAsync(false);

                    TerminalDetails currentTerminal = terminals.FirstOrDefault(x => x.ID == terminalID);
                    if (currentTerminal != null)
                    {
                        App.GlobalState.CurrentTerminalLoadingBays = currentTerminal.TerminalLoadingBays;
                        App.GlobalState.CurrentTerminalStorageZones = currentTerminal.TerminalStorageZones;
                    }
                    else
                    {
                        App.GlobalState.CurrentTerminalID = 1; //The default (empty) terminal
                        App.GlobalState.CurrentTerminalName = "(none)";
                    }
                }
                catch (Exception ex)
                {
                    // This runs on its own thread, where an escaping exception would end the app;
                    // a failed fetch keeps the stored bays and zones.
                    System.Diagnostics.Debug.WriteLine(ex);
                }
            }

        }



    }
}
