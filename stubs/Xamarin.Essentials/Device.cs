// Stand-in for Xamarin.Essentials' device APIs: DeviceInfo, Connectivity, Browser, PhoneDialer, Vibration
// and FileSystem. What a device would do is reported on StandIn.Output.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

        public NetworkAccess NetworkAccess { get; }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    public static class DeviceInfo
    {
        public static string Manufacturer => StandIn.Manufacturer;
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => StandIn.NetworkAccess;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        internal static void OnChanged(NetworkAccess access) => ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access));
    }

    public static class Browser
    {
        /// <summary>
        /// Xamarin.Essentials opens the system browser at the URI; this stub only writes a report
        /// line and completes at once.
        /// </summary>
        public static Task OpenAsync(string uri)
        {
            StandIn.Report("browser opens " + uri);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            StandIn.Report("phone dials " + number);
        }
    }

    public static class Vibration
    {
        public static void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));

        public static void Vibrate(double duration) => Vibrate(TimeSpan.FromMilliseconds(duration));

        public static void Vibrate(TimeSpan duration) => StandIn.Report($"vibrates {duration.TotalMilliseconds} ms");
    }

    public static class FileSystem
    {
        /// <summary>
        /// Xamarin.Essentials gives the platform's app cache folder; this stub creates "cache"
        /// under StandIn.DataDirectory.
        /// </summary>
        public static string CacheDirectory => StandIn.Folder(Path.Combine(StandIn.DataDirectory, "cache"));
    }
}
