// Stands in for the Android head's MainActivity and the device it runs on: it sets what the device knows
// (folders, manufacturer, network), registers the device services, builds the App with the chosen back end
// and starts it; then it takes commands and gives back the screen. Tests drive it in-process:
//     using var host = Host.Start(new HostOptions { UseMockDataStore = true, DataDirectory = dir });
//     string screen = host.Run("type 1 admin");
using System;
using System.Collections.Generic;
using System.IO;
using IXLANO.GALTAZO.Terminal;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TerminalHost
{
    /// <summary>What the device is started with (the program's options).</summary>
    public sealed class HostOptions
    {
        public const string Usage =
@"usage: TerminalHost [--backend URL] [--mock] [--data DIR] [--output DIR] [--manufacturer NAME]
  --backend URL        the GALTAZO back end (App.AzureBackendUrl), default http://127.0.0.1:5080
  --mock               use the app's in-memory MockDataStore instead of the back end
  --data DIR           the device's app data folder (preferences, cache)
  --output DIR         where printed documents and e-mail attachments go
  --manufacturer NAME  the device maker (CipherLab gives the CipherLab reader), default Zebra Technologies
Commands are read from standard input, one per line; 'help' lists them.";

        public string BackendUrl { get; set; } = "http://127.0.0.1:5080";

        public bool UseMockDataStore { get; set; }

        public string DataDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "galtazo-terminal");

        public string OutputDirectory { get; set; }

        public string Manufacturer { get; set; } = "Zebra Technologies";

        /// <summary>How long the app must stay quiet before the screen is drawn.</summary>
        public TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(200);

        /// <summary>The longest a command waits for the app to become quiet.</summary>
        public TimeSpan MaxWait { get; set; } = TimeSpan.FromSeconds(30);

        public static HostOptions Parse(string[] args)
        {
            var options = new HostOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string Value() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                switch (args[i])
                {
                    case "--backend": options.BackendUrl = Value(); break;
                    case "--mock": options.UseMockDataStore = true; break;
                    case "--data": options.DataDirectory = Value(); break;
                    case "--output": options.OutputDirectory = Value(); break;
                    case "--manufacturer": options.Manufacturer = Value(); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return options;
        }
    }

    /// <summary>The running device with the app on it.</summary>
    public sealed class Host : IDisposable
    {
        readonly FormsPlatform m_Platform = new FormsPlatform();
        DataWedgeScanner m_Scanner;
        CipherLabScanner m_CipherLab;

        Host()
        {
        }

        /// <summary>True once 'quit' was given.</summary>
        public bool HasQuit { get; private set; }

        /// <summary>Unhandled exceptions of the app (each is also shown on the screen).</summary>
        public IReadOnlyList<Exception> Crashes => m_Platform.Crashes;

        /// <summary>The screen as it is now.</summary>
        public string Screen => m_Platform.Run("show");

        /// <summary>Switches the device on and starts the app; returns once it is idle.</summary>
        public static Host Start(HostOptions options)
        {
            var host = new Host();
            var platform = host.m_Platform;
            platform.QuietPeriod = options.QuietPeriod;
            platform.MaxWait = options.MaxWait;
            platform.Scan = host.Scan;

            StandIn.DataDirectory = Path.GetFullPath(options.DataDirectory);
            StandIn.OutputDirectory = Path.GetFullPath(options.OutputDirectory ?? Path.Combine(options.DataDirectory, "out"));
            StandIn.Manufacturer = options.Manufacturer;
            StandIn.NetworkAccess = NetworkAccess.Internet;
            StandIn.Output = new ReportWriter(platform.Report);

            App.AzureBackendUrl = options.BackendUrl;
            App.UseMockDataStore = options.UseMockDataStore;
            App.GlobalState = new GlobalState();

            platform.Start(host.RegisterServices, () => new App());
            platform.Main.WaitIdle(options.QuietPeriod, options.MaxWait);
            return host;
        }

        /// <summary>Runs one command (as typed on the host's input) and returns the screen after it.</summary>
        public string Run(string command)
        {
            if (HasQuit)
                return "the host has quit" + Environment.NewLine;
            if ((command ?? "").Trim().Equals("quit", StringComparison.OrdinalIgnoreCase))
            {
                HasQuit = true;
                m_Platform.Stop();
                return "bye" + Environment.NewLine;
            }
            return m_Platform.Run(command);
        }

        public void Dispose()
        {
            if (!HasQuit)
                m_Platform.Stop();
            HasQuit = true;
        }

        /// <summary>The services the Android head registers with [assembly: Dependency].</summary>
        void RegisterServices()
        {
            Action<string> report = m_Platform.Report;
            m_Scanner = new DataWedgeScanner(report);
            m_CipherLab = new CipherLabScanner(report);
            DependencyService.RegisterSingleton<IScanner>(m_Scanner);
            DependencyService.RegisterSingleton<ICipherLabService>(m_CipherLab);
            DependencyService.RegisterSingleton<IMessageService>(new ToastService(report));
            DependencyService.RegisterSingleton<IPrintService>(new PrintService(report, () => StandIn.OutputDirectory));
            DependencyService.RegisterSingleton<IMediaService>(new MediaService(report));
            DependencyService.RegisterSingleton<IMLKitService>(new TextRecognitionService(report));
        }

        /// <summary>The device's own reader takes the scan: the CipherLab reader on a CipherLab device, else DataWedge.</summary>
        string Scan(string code)
        {
            return StandIn.Manufacturer == "CipherLab" ? m_CipherLab.Scan(code) : m_Scanner.Scan(code);
        }
    }
}
