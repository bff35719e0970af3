/*
 * Code-behind for a XAML-compiled view whose constructor only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectionView
    {
        public ConnectionView()
        {
            InitializeComponent();
        }
    }
}
