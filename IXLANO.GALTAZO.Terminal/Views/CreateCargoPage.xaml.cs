/*
 * Provides a Xamarin.Forms page for creating or editing one cargo item, bound to a
 * CreateCargoViewModel. Shell query parameters set TransactionID and CargoID. OnAppearing passes
 * them to the view model, and a positive CargoID switches the page to edit mode and loads that
 * cargo. Dimensions are edited in a popup and sent back through the view model.
 */
using IXLANO.GALTAZO.Terminal.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;
using IXLANO.GALTAZO.Terminal.Views.Popups;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [QueryProperty(nameof(TransactionID), "transactionid")]
    [QueryProperty(nameof(CargoID), "cargoid")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateCargoPage : ContentPage
    {
        /// <summary>
        /// Created once per page and shared by the bindings and the event handlers.
        /// </summary>
        private readonly CreateCargoViewModel m_ViewModel;

        public int TransactionID { get; set; }

        public int CargoID { get; set; }

        public CreateCargoPage()
        {
            InitializeComponent();

            m_ViewModel = new CreateCargoViewModel();
            BindingContext = m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Copied here rather than in the constructor because query properties are applied
            // after construction.
            m_ViewModel.TerminalTransactionID = TransactionID;
            // A CargoID of zero or less means a new cargo, so the buttons keep their XAML
            // visibility and nothing is loaded.
            if (CargoID > 0)
            {
                m_ViewModel.CargoID = CargoID;
                CreateButton.IsVisible = false;
                SaveButton.IsVisible = true;
                m_ViewModel.LoadDataCommand.Execute(null);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (BackButton.Command.CanExecute(BackButton.CommandParameter))
            {
                BackButton.Command.Execute(BackButton.CommandParameter);
            }
            // Returning true always blocks the default back navigation, even when the command
            // cannot execute.
            return true;
        }

        private async void SetDimensionsButton_Clicked(object sender, EventArgs e)
        {
            // Metres are scaled to centimetres for the popup, so 1.2 m shows as 120.
            var dimensions = new Dimensions()
            {
                Length = m_ViewModel.Cargo.LengthMeters * 100,
                Width = m_ViewModel.Cargo.WidthMeters * 100,
                Height = m_ViewModel.Cargo.HeigthMeters * 100
            };

            var result = await Navigation.ShowPopupAsync<Dimensions>(new DimensionsPopup(dimensions) { IsLightDismissEnabled = false });

            // A null result means the popup closed without a value, so the cargo is left
            // unchanged.
            if (result != null)
            {
                await m_ViewModel.UpdateDimensions(result);
            }
        }

        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
        }
    }
}
