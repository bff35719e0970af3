/*
 * Lets the signed-in user choose an active terminal and writes that choice into the shared
 * App.GlobalState, where other view models read the terminal ID, bays and storage zones.
 * LoadTerminalsCommand fetches the terminals, keeps the active ones in Locations, and selects the
 * stored terminal again by ID. If that terminal is gone, it resets to terminal 1, "(none)", with
 * empty bay and zone lists. Logout clears the user and the stored API credentials, then returns to
 * the login page.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private TerminalDetails m_SelectedTerminal;

        /// <summary>
        /// Choosing a terminal copies its ID, name, bays and zones into the global state at once; a
        /// null choice leaves the state unchanged.
        /// </summary>
        public TerminalDetails SelectedTerminal
        {
            get => m_SelectedTerminal;
            set
            { 
                SetProperty(ref m_SelectedTerminal, value);
                if (value != null)
                {
                    App.GlobalState.CurrentTerminalID = value.ID;
                    App.GlobalState.CurrentTerminalName = value.Name;
                    App.GlobalState.CurrentTerminalStorageZones = value.TerminalStorageZones;
                    App.GlobalState.CurrentTerminalLoadingBays = value.TerminalLoadingBays;
                }
            }
        }

        /// <summary>
        /// These names are read from the global state on every get and are not stored here. The
        /// view sees a change only when UpdateCurrentUserControls raises the notices.
        /// </summary>
        public string CurrentUserFullName => App.GlobalState.CurrentUser.FullName;
        public string CurrentUserCompanyName => App.GlobalState.CurrentUser.CompanyName;

        public ICommand OpenWebCommand { get; }
        public ICommand LogoutCommand { get; }
        public ICommand LoadTerminalsCommand { get; }
        public ObservableCollection<TerminalDetails> Locations { get; set; }

        public SettingsViewModel()
        {
            Title = "Settings";
            Locations = new ObservableCollection<TerminalDetails>();

            // OpenWebCommand and LoadTerminalsCommand share the one IsBusy flag. While the browser
            // is opening, a terminal load returns at once, and the reverse is also true.
            OpenWebCommand = new Command(async () =>
            {
                if (IsBusy) return;

                IsBusy = true;
                await Browser.OpenAsync("http://www.freight-portal.example");
                IsBusy = false;
            });

            LogoutCommand = new Command(() =>
            {
                App.GlobalState.ClearCurrentUser();
                // Both API credentials are cleared, so a later IsRelogonSuccessful finds no user
                // name and cannot sign in again silently.
                App.GlobalState.APIUserName = App.GlobalState.APIPassword = string.Empty;
                // Navigation is started but not awaited.
                Shell.Current.GoToAsync($"//{nameof(LoginPage)}");
            });

            
            LoadTerminalsCommand = new Command(async () => await ExecuteLoadTerminalsCommandAsync());
        }

        public void UpdateCurrentUserControls()
        {
            OnPropertyChanged(nameof(CurrentUserFullName));
            OnPropertyChanged(nameof(CurrentUserCompanyName));

        }


        private async Task ExecuteLoadTerminalsCommandAsync()
        {
            if (IsBusy) return;
            IsBusy = true;
            try
            {
                await LoadTerminals();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task LoadTerminals()
        {
            // The stored ID is read before the list is rebuilt, so the match below compares
            // against the terminal that was chosen before this load.
            var currentTerminalID = App.GlobalState.CurrentTerminalID;
            if (Locations == null)
            {
                // Locations has a public setter and could have been set to null. A new collection
                // is created in that case, and the notice further down lets the bindings pick it
                // up.
                Locations = new ObservableCollection<TerminalDetails>();
            }
            else
            {
                Locations.Clear();
            }

            // The list is cleared before the fetch. If the fetch fails, this catch logs only the
            // message, the list stays empty and the global terminal values stay as they were.
            try
            {
                var terminals = await DataStore.GetMyTerminalsAsync(true);

                foreach (var terminal in terminals)
                {
                    // Only active terminals are offered in the list.
                    if (terminal.TerminalStatus == TerminalStatus.Active)
                        Locations.Add(terminal);
                }
                // The Locations auto-property raises no notice of its own. This call covers the
                // case where a new collection instance was created above.
                OnPropertyChanged("Locations");
                // The default terminal 1 and below are not re-selected.
                if (currentTerminalID > 1)
                {
                    // The SelectedTerminal setter already copies the values into the global state;
                    // the block below writes the same values again.
                    SelectedTerminal = Locations.FirstOrDefault(t => t.ID == currentTerminalID);
                    // Example: with stored ID 7 and active terminals 3 and 7, terminal 7 is
                    // selected again here. If terminal 7 is inactive, it was filtered out, so
                    // FirstOrDefault returns null and the else branch resets the state.
                    if (SelectedTerminal != null)
                    {
                        App.GlobalState.CurrentTerminalID = SelectedTerminal.ID;
                        App.GlobalState.CurrentTerminalName = SelectedTerminal.Name;
                        App.GlobalState.CurrentTerminalLoadingBays = SelectedTerminal.TerminalLoadingBays;
                        App.GlobalState.CurrentTerminalStorageZones = SelectedTerminal.TerminalStorageZones;
                    }
                    else
                    {
                        // The saved terminal is no longer active or available, so the app resets
                        // to the default terminal with empty bay and zone lists.
                        App.GlobalState.CurrentTerminalID = 1;
                        App.GlobalState.CurrentTerminalName = "(none)";

                        App.GlobalState.CurrentTerminalLoadingBays = new List<TerminalLoadingBay>();
                        App.GlobalState.CurrentTerminalStorageZones = new List<TerminalStorageZone>();
                    }
                }
            }

            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }

        }
    }
}
