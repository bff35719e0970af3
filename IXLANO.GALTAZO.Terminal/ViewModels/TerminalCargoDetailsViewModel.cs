/*
 * Shows one cargo chosen by CargoID, with its terminal transaction history ordered newest first.
 * It also opens CreateCargoPage for that cargo and takes a package photo to upload as a cargo
 * document. The navigation and photo commands use the ID of the loaded cargo, not CargoID, so they
 * depend on an earlier successful load. The upload runs on its own thread and reports its outcome
 * with short alerts, so the photo command finishes before the upload does.
 */
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class TerminalCargoDetailsViewModel : BaseViewModel
    {
        #region Private Variables

        int m_CargoID;
        Cargo m_CargoDetails;
        #endregion

        #region Properties

        public int CargoID
        {
            get { return m_CargoID; }
            set { SetProperty(ref m_CargoID, value); }
        }

        public Cargo CargoDetails
        {
            get { return m_CargoDetails; }
            set { SetProperty(ref m_CargoDetails, value); }
        }

        public ObservableCollection<CargoTerminalTransactionInfo> History { get; set; }
        #endregion

        #region Commands

        public ICommand LoadDataCommand { get; }
        public ICommand OpenCargoCreatePageCommand { get; }
        public ICommand AddAttachementPhotoCommand { get; }

        #endregion

        public TerminalCargoDetailsViewModel()
        {
            Title = "Cargo Details";
            // An empty cargo exists from the start, so bindings and commands have an object before
            // a load finishes.
            m_CargoDetails = new Cargo();
            History = new ObservableCollection<CargoTerminalTransactionInfo>();

            LoadDataCommand = new Command(async () => await ExecuteLoadDataCommand());
            OpenCargoCreatePageCommand = new Command(async () => await ExecuteOpenCargoCreatePageCommand());
            AddAttachementPhotoCommand = new Command(async () => await ExecuteAddAttachementPhotoCommand());
        }

        #region Command Methods

        public async Task ExecuteLoadDataCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                Cargo cargo = await DataStore.GetCargoDetailsByIDAsync(m_CargoID);

                // A null result or an ID of 0 or below leaves the previous details, title and
                // history unchanged.
                if (cargo?.ID > 0)
                {
                    CargoDetails = cargo;
                    Title = string.Format("Cargo {0}", cargo.ID);
                    // Transactions with IDs 3, 7 and 5 are listed as 7, 5, 3. History is replaced
                    // by a new collection, and its auto property raises no change, so the next
                    // line raises it.
                    History = new ObservableCollection<CargoTerminalTransactionInfo>(cargo.TerminalTransactions.OrderByDescending(x => x.ID));
                    OnPropertyChanged("History");
                }
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task ExecuteOpenCargoCreatePageCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // For a loaded cargo with ID 12 the route is "CreateCargoPage?cargoid=12".
            await Shell.Current.GoToAsync(string.Format("{0}?cargoid={1}", nameof(CreateCargoPage), m_CargoDetails.ID));

            IsBusy = false;
        }

        public async Task ExecuteAddAttachementPhotoCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            if (MediaPicker.IsCaptureSupported)
            {
                FileResult photo = await MediaPicker.CapturePhotoAsync(new MediaPickerOptions
                {
                    Title = "Take a photo of the package"
                });


                // Xamarin.Essentials returns null when the user cancels the camera. Nothing is
                // then uploaded, and IsBusy is still cleared below.
                if (photo != null)
                {
                    Stream stream = await photo.OpenReadAsync();

                    DependencyService.Get<IMessageService>().ShortAlert("Uploading");

                    MemoryStream memoryStream = new MemoryStream();
                    // The photo is read fully into memory and its source stream closed. The bytes
                    // are then resized through the media service with 800 and 800, and the resized
                    // bytes are what the request carries.
                    stream.CopyTo(memoryStream);
                    stream.Dispose();

                    byte[] resizedImage = DependencyService.Get<IMediaService>().ResizeImage(memoryStream.ToArray(), 800, 800);

                    CargoDocumentCreateRequest request = new CargoDocumentCreateRequest
                    {
                        CargoID = m_CargoDetails.ID,
                        DocumentName = string.Format("Cargo {0}", m_CargoDetails.ID),
                        DocumentAttachments = new List<DocumentAttachment>
                        {
                            new DocumentAttachment{ FileName = photo.FileName, FileContent = resizedImage }
                        }
                    };

                    // IsBusy is cleared right after the thread starts, so a new photo can be taken
                    // while this upload is still running.
                    Thread uploadThread = new Thread(() => UploadAttachmentShowToast(request));
                    uploadThread.Start();
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Not Supported", "Camera feature is not supported on this device", "OK");
            }


            IsBusy = false;
        }

        private async void UploadAttachmentShowToast(CargoDocumentCreateRequest request)
        {
            DocumentCreateResponse response = null;
            try
            {
                response = await DataStore.PostCreateCargoDocument(request);
            }
            catch (Exception ex)
            {
                // This runs on its own thread, where an escaping exception would end the app.
                System.Diagnostics.Debug.WriteLine(ex);
            }

            // A DocumentID above zero counts as a completed upload; no answer counts as failed.
            if (response?.DocumentID>0)
            {
                DependencyService.Get<IMessageService>().ShortAlert("Upload Completed");
            }
            else
            {
                DependencyService.Get<IMessageService>().ShortAlert("Upload Failed");
            }
        }

        #endregion
    }
}
