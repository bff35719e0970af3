// Stand-in for Xamarin.Essentials (its netstandard build throws NotImplementedInReferenceAssemblyException
// for every device API). StandIn holds what a device would know: the folders the host chose, the
// manufacturer, the network state, where reports go, and the camera.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class StandIn
    {
        static NetworkAccess networkAccess = NetworkAccess.Internet;
        static TaskCompletionSource<string> pendingPhoto;

        /// <summary>Folder of the preferences file and the cache.</summary>
        public static string DataDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "galtazo-terminal");

        /// <summary>Folder that receives e-mail attachments and other files the device hands out.</summary>
        public static string OutputDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "galtazo-terminal", "out");

        public static string Manufacturer { get; set; } = "Zebra Technologies";

        /// <summary>What the device reports (browser, dialer, e-mail, vibration).</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        public static NetworkAccess NetworkAccess
        {
            get => networkAccess;
            set
            {
                if (networkAccess == value)
                    return;
                networkAccess = value;
                Connectivity.OnChanged(value);
            }
        }

        /// <summary>True while the camera waits for a picture.</summary>
        public static bool IsCameraOpen => pendingPhoto != null;

        /// <summary>Hands the camera the picture file the person took; null cancels.</summary>
        public static void TakePhoto(string path)
        {
            var pending = pendingPhoto;
            pendingPhoto = null;
            pending?.TrySetResult(path);
        }

        internal static Task<string> OpenCamera()
        {
            pendingPhoto = new TaskCompletionSource<string>();
            Report("camera open: take a photo");
            return pendingPhoto.Task;
        }

        internal static void Report(string text) => Output?.WriteLine("[device] " + text);

        internal static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
