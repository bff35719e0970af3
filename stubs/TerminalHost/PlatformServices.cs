// Stands in for Xamarin.Forms.Platform.Android's platform services (AndroidPlatformServices, the Android
// DeviceInfo, ResourcesProvider and the animation ticker): what Device.* asks of the platform.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TerminalHost
{
    /// <summary>Device.PlatformServices on the host: RuntimePlatform "Android", work goes to the main thread.</summary>
    sealed class PlatformServices : IPlatformServices
    {
        readonly MainThread m_Main;
        readonly Action<string> m_Report;

        public PlatformServices(MainThread main, Action<string> report)
        {
            m_Main = main;
            m_Report = report;
        }

        public bool IsInvokeRequired => !m_Main.IsCurrent;

        /// <summary>
        /// Always Light in this stub; on Android it follows the system's night-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => m_Main.Post(action);

        public Ticker CreateTicker() => new HostTicker(m_Main);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var text = new StringBuilder();
                foreach (var b in hash)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }

        /// <summary>The sizes Android gives the named font sizes (sp).</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken);
                return await response.Content.ReadAsStreamAsync();
            }
        }

        /// <summary>
        /// Throws here; on Android this returns the app's isolated storage, which the image cache
        /// uses.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no image cache on the host");

        /// <summary>
        /// Only reports the URI; on Android it is opened in another app through a view intent.
        /// </summary>
        public void OpenUriAction(Uri uri) => m_Report("[device] opens " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => m_Main.StartTimer(interval, callback);

        public void QuitApplication() => m_Report("[device] the app asks to quit");

        /// <summary>No native views here: every view measures as one line of text.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(200, 40));
    }

    /// <summary>Device.Info: a 1080x1920 phone at 3x, in portrait.</summary>
    sealed class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed here; on Android the sizes come from the display metrics and swap on rotation.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    /// <summary>The Device.Styles the Android platform provides (TitleStyle, ListItemTextStyle, ...).</summary>
    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            resources[Device.Styles.TitleStyleKey] = LabelStyle(24, FontAttributes.Bold);
            resources[Device.Styles.SubtitleStyleKey] = LabelStyle(16, FontAttributes.None);
            resources[Device.Styles.BodyStyleKey] = LabelStyle(14, FontAttributes.None);
            resources[Device.Styles.CaptionStyleKey] = LabelStyle(12, FontAttributes.None);
            resources[Device.Styles.ListItemTextStyleKey] = LabelStyle(16, FontAttributes.None);
            resources[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14, FontAttributes.None);
            return resources;
        }

        static Style LabelStyle(double fontSize, FontAttributes attributes)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            style.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = attributes });
            return style;
        }
    }

    /// <summary>The animation clock: ticks every 16 ms on the main thread while animations run.</summary>
    sealed class HostTicker : Ticker
    {
        readonly MainThread m_Main;
        Timer m_Timer;

        public HostTicker(MainThread main)
        {
            m_Main = main;
        }

        protected override void EnableTimer()
        {
            // Each tick reports 16 ms, whatever time has really passed; the Android ticker runs on
            // a ValueAnimator in step with the display's frames.
            m_Timer = m_Timer ?? new Timer(_ => m_Main.Post(() => SendSignals(16)), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            m_Timer?.Dispose();
            m_Timer = null;
        }
    }
}
