/*
 * Builds a compiled-XAML page and binds it to a newly created ConfigureConnectionViewModel, which
 * the page keeps.
 */
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfigureConnectionPage : ContentPage
    {
        readonly ConfigureConnectionViewModel viewModel;

        public ConfigureConnectionPage()
        {
            InitializeComponent();
            viewModel = new ConfigureConnectionViewModel();
            // Bindings declared in the XAML resolve against this view model instance.
            BindingContext = viewModel;
        }
    }
}
