/*
 * Code-behind for a Xamarin.Forms content page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PackageTabPage : ContentPage
    {
        public PackageTabPage()
        {
            // Builds the page's XAML-defined content into this page.
            InitializeComponent();
        }
    }
}
