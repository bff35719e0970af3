/*
 * Page that creates its own view model, binds to it, and has it check the terminal and load orders
 * both when built and each time it appears.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalDepartureShippingOrderPage : ContentPage
    {
        TerminalDepartureShippingOrderInfoViewModel m_ViewModel;
        public TerminalDepartureShippingOrderPage()
        {
            InitializeComponent();

            m_ViewModel = new TerminalDepartureShippingOrderInfoViewModel();
            // Binding before the calls below lets the page show whatever they produce.
            BindingContext = m_ViewModel;
            m_ViewModel.LoadOrdersCommand.Execute(null);
            m_ViewModel.CheckTerminal();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            m_ViewModel.CheckTerminal();
            // Runs on every appearance, including the first, so orders reload after returning from
            // other pages.
            m_ViewModel.LoadOrdersCommand.Execute(null);
        }
    }
}
