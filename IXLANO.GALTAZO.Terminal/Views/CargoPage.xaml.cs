/*
 * A Xamarin.Forms page that creates its own CargoViewModel, binds it as the data context and asks
 * it to check the terminal each time the page is shown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IXLANO.GALTAZO.Terminal.ViewModels;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CargoPage : ContentPage
    {
        #region Private Attributes

        /// <summary>
        /// Created once in the constructor, so every appearance reuses the same bound instance.
        /// </summary>
        CargoViewModel m_ViewModel;

        #endregion // Private Attributes

        #region Constructors

        /// <summary>
        /// Constructor by default.
        /// </summary>
        public CargoPage()
        {
            InitializeComponent();

            m_ViewModel = new CargoViewModel();
            BindingContext = m_ViewModel;
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// Executes an action when the page appears on the screen.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, not only the first, so returning to the page repeats the
            // check.
            m_ViewModel.CheckTerminal();
        }

        #endregion // Public Methods
    }
}
