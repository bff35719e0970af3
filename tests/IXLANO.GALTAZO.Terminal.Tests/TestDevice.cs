using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// Xamarin.Forms and the Essentials stand-in keep global state (DependencyService, Device,
// the preferences folder, App's statics): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// What the rule tests need of a device: a fresh preferences folder for each test (set before
    /// App is touched, since App's static GlobalState reads Preferences) and the Forms platform
    /// services that DependencyService.Get asks for. Test classes derive from it.
    /// </summary>
    public abstract class TestDevice : IDisposable
    {
        private readonly string m_DataDirectory = Path.Combine(Path.GetTempPath(), "galtazo-tests", Guid.NewGuid().ToString("N"));

        protected TestDevice()
        {
            Xamarin.Essentials.StandIn.DataDirectory = m_DataDirectory;
            try
            {
                // Platform services set by another test stay.
                _ = Device.PlatformServices;
            }
            catch (InvalidOperationException)
            {
                Device.PlatformServices = new TestPlatformServices();
            }
        }

        public virtual void Dispose()
        {
            if (Directory.Exists(m_DataDirectory))
            {
                Directory.Delete(m_DataDirectory, true);
            }
        }

        /// <summary>
        /// Only what DependencyService and view model constructors reach: the loaded assemblies
        /// and work run in place.
        /// </summary>
        private sealed class TestPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => input;
            public string GetMD5Hash(string input) => input;
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) { }
            public void StartTimer(TimeSpan interval, Func<bool> callback) { }
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }
    }
}
