/*
 * Sets up shared app state and the data store when the app is constructed, then toggles the
 * barcode scanner across lifecycle events. It uses the CipherLab service on CipherLab devices and
 * the generic scanner otherwise. The scanner is disabled on start, enabled on sleep, and disabled
 * again on resume unless GlobalState reports an active scanner page.
 */
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.Views;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal
{
    public partial class App : Application
    {

        public static string AzureBackendUrl = "https://backend-service.example";
        public static string ApiEndpoint = "";
        public static bool UseMockDataStore = false;

        public static GlobalState GlobalState = new GlobalState();

        public App()
        {
            InitializeComponent();

            // Copied once here, so later changes to GlobalState.APIEndpoint do not update
            // ApiEndpoint.
            ApiEndpoint = GlobalState.APIEndpoint;
            GlobalState.DeviceManufacturer = DeviceInfo.Manufacturer;

            // UseMockDataStore is read only at construction, so it must be set before App is
            // created.
            if (UseMockDataStore)
                DependencyService.Register<MockDataStore>();
            else
                DependencyService.Register<AzureDataStore>();

            MainPage = new AppShell();
        }

        public static bool IsConnectedToInternet()
        {
            // In mock mode the app reports being online without checking the network.
            if (UseMockDataStore)
                return true;

            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        public bool IsApiSessionKeyValid()
        {
            if (!string.IsNullOrWhiteSpace(GlobalState.APISessionKey))
            {
                IDataStore dataStore = DependencyService.Get<IDataStore>();
                // Blocks the calling thread until the server time arrives; a DateTime.MinValue
                // result counts as an invalid session, and a failing call surfaces as an
                // AggregateException.
                DateTime serverTime = Task.Run(() => dataStore.GetServerTimeAsync()).Result;

                return serverTime > DateTime.MinValue;
            }

            return false;
        }

        private void DisableCipherLabScanner()
        {
            // Runs on its own thread from OnStart, so this three-second wait does not block
            // startup.
            Thread.Sleep(3000);

            DependencyService.Get<ICipherLabService>().SetConfiguration();
            DependencyService.Get<ICipherLabService>().Disable();
        }

        protected override async void OnStart()
        {
            if (GlobalState.IsCipherLabDevice())
            {
                //First ScanSet Configuration does not take on the CipherLab (not the developer's fault)
                //https://developers.cipherlab.com/hc/en-us/community/posts/360012879154-Only-ScanSet-CodeID-Trigger-or-Configuration-take-not-both
                Thread thread = new Thread(new ThreadStart(DisableCipherLabScanner));
                thread.Start();
            }
            else
                DependencyService.Get<IScanner>().Disable();
        }

        protected override void OnSleep()
        {
            if (GlobalState.IsCipherLabDevice())
            {
                // Leaving the app turns off the receiver and re-enables the hardware scanner;
                // OnResume turns the receiver back on.
                DependencyService.Get<ICipherLabService>().DisableReceiver();
                DependencyService.Get<ICipherLabService>().Enable();
            }
            else
                DependencyService.Get<IScanner>().Enable();
        }

        protected override void OnResume()
        {
            if (GlobalState.IsCipherLabDevice())
                DependencyService.Get<ICipherLabService>().EnableReceiver();

            // A page that uses the scanner keeps it enabled after resume.
            if (!GlobalState.IsScannerPageActive)
            {
                if (GlobalState.IsCipherLabDevice())
                    DependencyService.Get<ICipherLabService>().Disable();
                else
                    DependencyService.Get<IScanner>().Disable();
            }
        }
    }
}
