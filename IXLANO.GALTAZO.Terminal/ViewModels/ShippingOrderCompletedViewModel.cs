/*
 * Shows a completed shipping order: it loads the order's departure info, prints the order or
 * delivery-note PDF, calls or emails the driver, and returns to the root page. ShippingOrderID
 * must be set before LoadDataCommand runs. The print and mail commands use the Id from the loaded
 * info, so they depend on an earlier successful load. Every command checks and sets IsBusy, so a
 * command started while another is running is dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using IXLANO.GALTAZO.Terminal.Interfaces;
using System.Windows.Input;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using System.IO;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    public class ShippingOrderCompletedViewModel : BaseViewModel
    {
        private int m_ShippingOrderID;
        private TerminalDepartureShippingOrderInfo m_TerminalDepartureShippingOrderInfo;
        /// <summary>
        /// Starts true so the print actions are available before any print. Both print commands
        /// clear it while they run.
        /// </summary>
        private bool m_IsPrintEnabled = true;

        public int ShippingOrderID
        {
            get { return m_ShippingOrderID; }
            set { SetProperty(ref m_ShippingOrderID, value); }
        }

        public TerminalDepartureShippingOrderInfo TerminalDepartureShippingOrderInfo
        {
            get { return m_TerminalDepartureShippingOrderInfo; }
            set { SetProperty(ref m_TerminalDepartureShippingOrderInfo, value); }
        }

        public bool IsCallEnabled
        {
            // Reads the field directly, and its setter never raises a change for this property, so
            // the load command raises it by name after replacing the info.
            get { return !string.IsNullOrWhiteSpace(m_TerminalDepartureShippingOrderInfo.DriverPersonMobile); }
        }

        public bool IsPrintEnabled
        {
            get { return m_IsPrintEnabled; }
            set { SetProperty(ref m_IsPrintEnabled, value); }
        }

        public ICommand GoBackCommand { get; }
        public ICommand LoadDataCommand { get; }
        public ICommand PrintOrderCommand { get; }
        public ICommand PrintNoteCommand { get; }
        public ICommand CallButtonCommand { get; }
        public ICommand MailButtonCommand { get; }

        public ShippingOrderCompletedViewModel()
        {
            Title = "Shipping Order";

            // An empty info object exists from the start, so IsCallEnabled and the commands can
            // read it before a load finishes.
            m_TerminalDepartureShippingOrderInfo = new TerminalDepartureShippingOrderInfo();

            LoadDataCommand = new Command(async () => await ExecuteLoadDataCommand());
            GoBackCommand = new Command(async () => await ExecuteGoBackCommand());
            PrintOrderCommand = new Command(async () => await ExecutePrintOrderCommand());
            PrintNoteCommand = new Command(async () => await ExecutePrintNoteCommand());
            CallButtonCommand = new Command(async () => await ExecuteCallButtonCommand());
            MailButtonCommand = new Command(async () => await ExecuteMailButtonCommand());
        }

        private async Task ExecuteGoBackCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // Pops the whole navigation stack back to its root page, not just this page.
            await Shell.Current.Navigation.PopToRootAsync();
            IsBusy = false;
        }

        public async Task ExecuteLoadDataCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                TerminalDepartureShippingOrderInfo orderInfo = await DataStore.GetTerminalDepartureShippingOrderInfo(m_ShippingOrderID);

                // A null result and an Id of 0 or below both fail this check. The previous info
                // and title then stay, and no alert is shown.
                if (orderInfo?.Id > 0)
                {
                    TerminalDepartureShippingOrderInfo = orderInfo;
                    OnPropertyChanged("IsCallEnabled");
                    // An Id of 42 gives the title "Shipping Order 42".
                    Title = string.Format("Shipping Order {0}", orderInfo.Id);
                }
            }
            catch (Exception error)
            {
                await Application.Current.MainPage.DisplayAlert("Error", error.Message, "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task ExecutePrintOrderCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            // Print buttons bound to this flag are disabled along with IsBusy. The finally block
            // restores both, even when the fetch throws.
            IsPrintEnabled = false;
            try
            {
                // Uses the Id of the loaded order info, not ShippingOrderID, so the PDF follows
                // whatever the last successful load returned. No PDF throws and is shown below.
                MemoryStream stream = new MemoryStream(await DataStore.GetShippingOrderPdfAsync(m_TerminalDepartureShippingOrderInfo.Id));

                using (stream)
                {
                    // The platform print implementation is resolved at print time. The file name
                    // passed with the stream is "shippingorder.pdf".
                    IPrintService service = DependencyService.Get<IPrintService>();

                    if (stream != null)
                        service.Print(stream, "shippingorder.pdf");
                }
            }
            catch (Exception error)
            {
                await Application.Current.MainPage.DisplayAlert("Error", error.Message, "OK");
            }
            finally
            {
                IsPrintEnabled = true;
                IsBusy = false;
            }
        }

        public async Task ExecutePrintNoteCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            IsPrintEnabled = false;

            try
            {
                // Same flow as the order print, but it fetches the delivery notes PDF for the
                // loaded Id.
                MemoryStream stream = new MemoryStream(await DataStore.GetShippingOrderDeliveryNotesPdfAsync(m_TerminalDepartureShippingOrderInfo.Id));

                using (stream)
                {
                    IPrintService service = DependencyService.Get<IPrintService>();

                    if (stream != null)
                    {
                        // A failure to fetch or print is shown in an alert instead of being thrown,
                        // and the flags below are still reset.
                        service.Print(stream, "deliverynote.pdf");
                    }
                }
            }
            catch (Exception error)
            {
                await Application.Current.MainPage.DisplayAlert("Error", error.Message, "OK");
            }
            finally
            {
                IsPrintEnabled = true;
                IsBusy = false;
            }
        }

        public async Task ExecuteCallButtonCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                // Xamarin.Essentials throws ArgumentNullException for a null or empty number and
                // FeatureNotSupportedException when the device cannot dial. The catches below turn
                // each into its own alert, with a general message for anything else.
                PhoneDialer.Open(m_TerminalDepartureShippingOrderInfo.DriverPersonMobile);
            }
            catch (ArgumentNullException)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Mobile number is incorrect", "OK");
            }
            catch (FeatureNotSupportedException)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Phone dialing not supported on this device", "OK");
            }
            catch (Exception)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "An Error has occured", "OK");
            }

            // Reset after the catches instead of in a finally; because every exception type is
            // caught above, this line is still reached.
            IsBusy = false;
        }

        public async Task ExecuteMailButtonCommand()
        {
            if (IsBusy)
                return;

            IsBusy = true;

            // For Id 42 the subject is "Shipping Order 42", the body is empty, and the only
            // recipient is the driver's email address.
            string subject = string.Format("Shipping Order {0}", m_TerminalDepartureShippingOrderInfo.Id);
            string text = string.Empty;
            List<string> recipients = new List<string>() { m_TerminalDepartureShippingOrderInfo.DriverPersonEMail };

            try
            {
                EmailMessage message = new EmailMessage
                {
                    Subject = subject,
                    Body = text,
                    To = recipients
                };

                // The order PDF is written to the cache directory as, for Id 42, "Shipping Order
                // 42.pdf". File.Create replaces any earlier file with that name.
                MemoryStream stream = new MemoryStream(await DataStore.GetShippingOrderPdfAsync(m_TerminalDepartureShippingOrderInfo.Id));
                string filename = string.Format("Shipping Order {0}.pdf", m_TerminalDepartureShippingOrderInfo.Id);
                string path = Path.Combine(FileSystem.CacheDirectory, filename);

                using (FileStream file = File.Create(path))
                {
                    // Rewinds before copying so the whole PDF is written to the file.
                    stream.Position = 0;
                    stream.CopyTo(file);
                }

                // The attachment points to the cached file path, so the file must be complete
                // before the composer opens.
                message.Attachments.Add(new EmailAttachment(path));
                // Opens the device mail composer. When mail is not available it throws
                // FeatureNotSupportedException, which gets its own message below.
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Email not supported on this device", "OK");
            }
            catch (Exception)
            {
                await Application.Current.MainPage.DisplayAlert("Error", "An Error has occured", "OK");
            }

            IsBusy = false;
        }        

    }
}
