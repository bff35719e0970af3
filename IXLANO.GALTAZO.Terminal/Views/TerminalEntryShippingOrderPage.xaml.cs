/*
 * Creates one view model, binds it as the page's data context, and runs the terminal check and
 * order load at construction and again each time the page appears.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalEntryShippingOrderPage : ContentPage
    {
        /// <summary>
        /// Kept so OnAppearing refreshes the same instance the page is bound to.
        /// </summary>
        TerminalEntryShippingOrderInfoViewModel m_ViewModel;
        public TerminalEntryShippingOrderPage()
        {
            InitializeComponent();

            m_ViewModel = new TerminalEntryShippingOrderInfoViewModel();
            BindingContext = m_ViewModel;

            // Call the commands to update the ViewModels and UIs
            m_ViewModel.LoadOrdersCommand.Execute(null);

            m_ViewModel.CheckTerminal();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Also runs on first display, so both calls repeat soon after the constructor.
            m_ViewModel.CheckTerminal();
            m_ViewModel.LoadOrdersCommand.Execute(null);
        }
    }
}
