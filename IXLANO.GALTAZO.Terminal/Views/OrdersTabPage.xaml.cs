/*
 * Tabbed page whose content is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersTabPage : TabbedPage
    {
        public OrdersTabPage()
        {
            // Builds the XAML-declared content, which must happen before it is used.
            InitializeComponent();
        }
    }
}
