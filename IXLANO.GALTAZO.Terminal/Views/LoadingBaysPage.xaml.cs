using System;
using System.Linq;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingBaysPage : ContentPage
    {
        LoadingBaysViewModel m_ViewModel;

        public LoadingBaysPage()
        {
            InitializeComponent();

            m_ViewModel = new LoadingBaysViewModel();
            // The view model fills and opens this hidden picker when a booking has more than one
            // shipping order.
            m_ViewModel.ShippingOrderPicker = ShippingOrderPicker;
            BindingContext = m_ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Rechecked on every appearance, so a terminal chosen in Settings reloads its bays and
            // bookings here.
            m_ViewModel.CheckTerminal();
            m_ViewModel.LoadDataCommand.Execute(null);
        }

        private void ShippingOrderPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker picker = sender as Picker;
            ShippingOrderInfo shippingOrder = picker.SelectedItem as ShippingOrderInfo;

            // SelectedItem is null when the selection is cleared, so no order page opens then.
            if (shippingOrder != null)
                ((LoadingBaysViewModel)BindingContext).ShippingOrderSelectedCommand.Execute(shippingOrder.ID);
        }

        // Accelerator command from IXLANO-Terminal (ESP32) devices available
        public LoadingBaysPage(int loadingBay)
        {
            // The view model is not yet bound here, so the default bay is chosen once the
            // BindingContext arrives.
            InitializeComponent();

            // Wait until the bindings are complete
            BookingsRoot.BindingContextChanged += (object s, EventArgs e) => {
                // Default the selected loading bay
                TerminalLoadingBay bayDetails = (BindingContext as LoadingBaysViewModel).TerminalLoadingBays.FirstOrDefault(m => m.ID == loadingBay);
                // Find returns null when no bay has this ID, which leaves the picker with no
                // selection.
                LoadingBayPicker.SelectedItem = bayDetails;
            };

            m_ViewModel = new LoadingBaysViewModel();
            m_ViewModel.ShippingOrderPicker = ShippingOrderPicker;
            BindingContext = m_ViewModel;
        }
    }
}
