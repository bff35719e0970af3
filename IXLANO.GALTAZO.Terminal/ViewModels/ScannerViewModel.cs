/*
 * Holds the last scanned barcode as a bindable string; setting it goes through SetProperty, so
 * bound views are told about the change.
 */
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Views;
using Xamarin.Essentials;
using System.Data.Common;
using IXLANO.GALTAZO.Shipper.Globals;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class ScannerViewModel : BaseViewModel
    {
        private string m_ScannedBarcode;

        public string ScannedBarcode
        {
            get => m_ScannedBarcode;
            set => SetProperty(ref m_ScannedBarcode, value);
        }

        public ScannerViewModel()
        {

        }
    }
}
