/*
 * Xamarin.Forms page whose constructor only builds its layout from the paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IXLANO.GALTAZO.Terminal.ViewModels;

namespace IXLANO.GALTAZO.Terminal.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}
