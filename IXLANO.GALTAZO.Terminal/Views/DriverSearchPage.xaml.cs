/*
 * Lets a user find a truck either by typing its identifier or by photographing its number plate,
 * with both paths handed to a view model that the page creates and binds. The order id arrives as
 * a navigation query parameter and is copied into the view model each time the page appears. The
 * hardware back button is routed to the on-screen back button's command.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [QueryProperty(nameof(ShippingOrderID), "orderid")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DriverSearchPage : ContentPage
    {
        private DriverSearchViewModel m_ViewModel;
        public int ShippingOrderID { get; set; }
        /// <summary>
        /// Stops overlapping camera taps from starting a second capture while one is still running.
        /// </summary>
        private bool isBusy;

        public DriverSearchPage()
        {
            InitializeComponent();
            m_ViewModel = new DriverSearchViewModel();
            BindingContext = m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The query property is assigned after the constructor runs, so the value is passed on
            // here instead.
            m_ViewModel.m_ShippingOrderID = ShippingOrderID;
        }
        private void TruckEntry_Completed(object sender, EventArgs e)
        {
            // An empty entry does nothing; otherwise the search runs and the keyboard is
            // dismissed.
            if (!string.IsNullOrEmpty(this.truckEntry.Text))
            {
                this.m_ViewModel.SearchTruckCommand.Execute(null);
                this.truckEntry.Unfocus();
            }
        }

        private async void Cam_Clicked(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }
            isBusy = true;
            if (MediaPicker.IsCaptureSupported)
            {
                var photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions { Title = "Take a photo of the number plate" });
                // A null photo means the capture was cancelled, so no text detection runs.
                if (photo != null)
                {
                    await this.m_ViewModel.DetectTextFromPicture(photo.FullPath);
                }
            }
            else
            {
                await DisplayAlert("Not Supported", "Camera feature is not supported on this device", "OK");
            }
            isBusy = false;
        }

        protected override bool OnBackButtonPressed()
        {
            if (this.BackButton.Command.CanExecute(this.BackButton.CommandParameter))
            {
                this.BackButton.Command.Execute(this.BackButton.CommandParameter);
            }
            // Returning true always blocks the default back navigation, so leaving happens only
            // through the button's command when it can execute.
            return true;
        }
    }
}
