/*
 * Backs the about screen with two commands: one opens a web page in the system browser, the other
 * navigates through Shell to the terminal check-in page.
 */
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public ICommand OpenWebCommand { get; }
        public ICommand TerminalCheckInCommand { get; }


        public AboutViewModel()
        {
            Title = "About";
            OpenWebCommand = new Command(async () => await Browser.OpenAsync("https://aka.ms/xamarin-quickstart"));   
            TerminalCheckInCommand = new Command(OnTerminalCheckIn);
        }

        private async void OnTerminalCheckIn(object obj)
        {
            // IsBusy drops repeat taps while a navigation is still running.
            if (IsBusy) { return; }

            IsBusy = true;

            await Shell.Current.GoToAsync("TerminalCheckInPage");

            IsBusy = false;
        }

        
    }
}
