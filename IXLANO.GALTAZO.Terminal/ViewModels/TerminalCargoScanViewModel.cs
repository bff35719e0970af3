/*
 * Takes a scanned or typed barcode, looks up the matching cargo and opens its details page, or
 * shows an error that disappears by itself. Barcodes that start with the storage zone prefix are
 * rejected with an alert before any lookup. ErrorMessage drives IsErrorMessageVisible and clears
 * itself three seconds after it is set.
 */
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Views;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class TerminalCargoScanViewModel : BaseViewModel
    {
        #region

        string m_ScannedBarcode;
        bool m_IsLoading;
        string m_ErrorMessage;
        #endregion

        #region Properties

        public string ScannedBarcode
        {
            get { return m_ScannedBarcode; }
            set { SetProperty(ref m_ScannedBarcode, value); }
        }
        public bool IsLoading
        {
            get { return m_IsLoading; }
            set { SetProperty(ref m_IsLoading, value); }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set
            {
                SetProperty(ref m_ErrorMessage, value);
                // IsErrorMessageVisible is computed from the field, so it must be raised by hand
                // whenever the message changes.
                OnPropertyChanged(nameof(IsErrorMessageVisible));

                // Setting an empty or null message starts no timer, so clearing never schedules
                // another clear.
                if (!string.IsNullOrEmpty(value))
                {
                    Device.StartTimer(TimeSpan.FromSeconds(3), () =>
                    {
                        // Only the message this timer was started for is cleared; a newer message keeps
                        // its own full time.
                        if (!ReferenceEquals(m_ErrorMessage, value))
                            return false;
                        // Writes the field through SetProperty instead of the property setter, so
                        // clearing starts no new timer.
                        SetProperty(ref m_ErrorMessage, string.Empty);
                        OnPropertyChanged(nameof(IsErrorMessageVisible));
                        return false; // True = Repeat again, False = Stop the timer
                    });
                }
            }
        }

        public bool IsErrorMessageVisible
        {
            get { return !string.IsNullOrWhiteSpace(m_ErrorMessage); }
        }

        #endregion

        #region Commands

        public ICommand ScanBarcodeCommand { get; }

        #endregion

        public TerminalCargoScanViewModel()
        {
            ScannedBarcode = string.Empty;
            ScanBarcodeCommand = new Command(async ()=>await ExecuteScanBarcodeCommand());
            IsLoading = false;
            Title = "Scan Cargo";
            ClearErrorMessage();
        }

        private async Task ExecuteScanBarcodeCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            IsLoading = true;
            // Any earlier error is removed when a new scan starts.
            ClearErrorMessage();

            // An empty barcode skips the lookup and only resets the flags below.
            if (!string.IsNullOrEmpty(ScannedBarcode))
            {
                if (ScannedBarcode.StartsWith(TerminalStorageZone.ZoneIdentifierPrefix)) //Zone
                {                    
                    Vibrate();
                    await Application.Current.MainPage.DisplayAlert("Error", "Scanning zone identifier not supported in current context!", "OK");
                }
                else
                {
                    try
                    {
                        int cargoid = await DataStore.GetCargoByBarcodeAsync(ScannedBarcode);
                        // Only an ID above 0 counts as a match. A returned 0 shows "No Cargo
                        // matched barcode!" and vibrates.
                        if(cargoid>0)
                        {
                            // The barcode is cleared before navigating so the field is empty when
                            // the user returns. It is also cleared below on every path.
                            ScannedBarcode = string.Empty;
                            await Shell.Current.GoToAsync(string.Format("{0}?cargoid={1}", nameof(TerminalCargoDetailsPage), cargoid));
                        }
                        else
                        {                            
                            ErrorMessage = "No Cargo matched barcode!";
                            Vibrate();
                        }                        
                    }
                    catch (Exception)
                    {                        
                        // A lookup exception gets the same no-match message as an empty result,
                        // and the exception text is not shown.
                        ErrorMessage = "No Cargo matched barcode!";
                        Vibrate();
                    }                    
                }                
            }

            ScannedBarcode = string.Empty;
            IsLoading = false;
            IsBusy = false;
        }

        /// <summary>
        /// Clearing through the property raises the visibility change without starting the
        /// three-second timer.
        /// </summary>
        public void ClearErrorMessage()
        {
            ErrorMessage = string.Empty;
        }
    }    
}
