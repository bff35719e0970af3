/*
 * Serves the cargo menu: each of four commands navigates through Shell to one page, and
 * CheckTerminal sets an error flag from the terminal held in global state. The navigation commands
 * share one pattern, returning early while IsBusy is set so a second tap cannot start another
 * navigation, then clearing it once the navigation completes.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using System;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class CargoViewModel : BaseViewModel
    {
        private bool m_IsErrorMessageVisible;

        public bool IsErrorMessageVisible
        {
            get => m_IsErrorMessageVisible;
            set => SetProperty(ref m_IsErrorMessageVisible, value);
        }

        public Command OpenScannerCommand { get; set; }
        public Command OpenInventoryCommand { get; set; }
        public Command OpenDetailsScanCommand { get; set; }
        public Command NavigateToSettingsCommand { get; set; }

        public CargoViewModel()
        {
            IsErrorMessageVisible = false;

            OpenScannerCommand = new Command(async () => await ExecuteOpenScannerCommandAsync());
            OpenInventoryCommand = new Command(async () => await ExecuteOpenInventoryCommandAsync());
            OpenDetailsScanCommand = new Command(async () => await ExecuteOpenDetailsScanCommandAsync());
            NavigateToSettingsCommand = new Command(async () => await ExecuteNavigateToSettingsCommandAsync());
        }

        private async Task ExecuteOpenScannerCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await Shell.Current.GoToAsync("TerminalTransferZonePage");

            IsBusy = false;
        }

        private async Task ExecuteOpenDetailsScanCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await Shell.Current.GoToAsync($"TerminalCargoScanPage");

            IsBusy = false;
        }

        private async Task ExecuteOpenInventoryCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            await Shell.Current.GoToAsync($"InventoryAuditsPage");

            IsBusy = false;
        }

        private async Task ExecuteNavigateToSettingsCommandAsync()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // The leading // makes this an absolute Shell route, so the settings page replaces the
            // navigation stack instead of being pushed on top of the cargo page.
            await Shell.Current.GoToAsync("//SettingsPage");

            IsBusy = false;
        }

        public void CheckTerminal()
        {
            // Terminal IDs of 1 or below show the error and higher IDs hide it; for example ID 1
            // shows it and ID 2 hides it. Global state is read only when this is called, so it
            // must be called again after the terminal changes.
            if(App.GlobalState.CurrentTerminalID <= 1)
            {
                IsErrorMessageVisible = true;
            }
            else
            {
                IsErrorMessageVisible = false;
            }
        }
    }
}
