// Stands in for the Android head's device services, which it registers with [assembly: Dependency]: the
// Zebra DataWedge scanner (IScanner), the CipherLab reader (ICipherLabService), toasts (IMessageService),
// the print framework (IPrintService), image scaling (IMediaService) and ML Kit text recognition
// (IMLKitService). Scans come from the host's 'scan' command; pictures are scaled with ImageMagick's
// convert and read with tesseract (Debian packages imagemagick and tesseract-ocr).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Terminal.Interfaces;
using IXLANO.GALTAZO.Terminal.Models;

namespace TerminalHost
{
    /// <summary>The Zebra scanner through DataWedge: a scan reaches OnScanDataCollected while it is enabled.</summary>
    sealed class DataWedgeScanner : IScanner
    {
        readonly Action<string> m_Report;
        bool m_Enabled;

        public DataWedgeScanner(Action<string> report) => m_Report = report;

        public event EventHandler<StatusEventArgs> OnScanDataCollected;
        public event EventHandler<string> OnStatusChanged;

        public void Read()
        {
        }

        public void Enable() => Switch(true);

        public void Disable() => Switch(false);

        public void SetConfig(IScannerConfig a_config)
        {
        }

        void Switch(bool enabled)
        {
            if (m_Enabled == enabled)
                return;
            m_Enabled = enabled;
            m_Report("[scanner] " + (enabled ? "on" : "off"));
            OnStatusChanged?.Invoke(this, enabled ? "enabled" : "disabled");
        }

        /// <summary>The trigger pressed over a barcode.</summary>
        public string Scan(string code)
        {
            if (!m_Enabled)
                return "the scanner is off: the scan is ignored";
            if (OnScanDataCollected == null)
                return "scanned " + code + " (nothing in the app listens)";
            // Every scan is reported with its label type fixed to Code 128, whatever the code is;
            // DataWedge reports the symbology it actually decoded.
            OnScanDataCollected(this, new StatusEventArgs(code, "LABEL-TYPE-CODE128"));
            return "scanned " + code;
        }
    }

    /// <summary>The CipherLab reader: a scan reaches OnScanDataCollected while the reader is on and its receiver registered.</summary>
    sealed class CipherLabScanner : ICipherLabService
    {
        readonly Action<string> m_Report;
        bool m_Enabled;
        bool m_Receiver = true;

        public CipherLabScanner(Action<string> report) => m_Report = report;

        public event EventHandler<StatusEventArgs> OnScanDataCollected;

        public void Enable() => Switch(true);

        public void Disable() => Switch(false);

        public void EnableReceiver() => m_Receiver = true;

        public void DisableReceiver() => m_Receiver = false;

        public void SetConfiguration() => m_Report("[scanner] CipherLab reader configured");

        void Switch(bool enabled)
        {
            if (m_Enabled == enabled)
                return;
            m_Enabled = enabled;
            m_Report("[scanner] CipherLab reader " + (enabled ? "on" : "off"));
        }

        public string Scan(string code)
        {
            if (!m_Enabled)
                return "the CipherLab reader is off: the scan is ignored";
            if (!m_Receiver || OnScanDataCollected == null)
                return "scanned " + code + " (nothing in the app listens)";
            // The symbology is fixed to Code128 here too, whatever the code is.
            OnScanDataCollected(this, new StatusEventArgs(code, "Code128"));
            return "scanned " + code;
        }
    }

    /// <summary>Android toasts, printed.</summary>
    sealed class ToastService : IMessageService
    {
        readonly Action<string> m_Report;

        public ToastService(Action<string> report) => m_Report = report;

        /// <summary>
        /// Long and short toasts are printed alike; on Android they differ only in how long they
        /// stay on screen.
        /// </summary>
        public void LongAlert(string message) => m_Report("[toast] " + message);

        public void ShortAlert(string message) => m_Report("[toast] " + message);
    }

    /// <summary>The print framework: the document is written to the output folder.</summary>
    sealed class PrintService : IPrintService
    {
        readonly Action<string> m_Report;
        readonly Func<string> m_Folder;

        public PrintService(Action<string> report, Func<string> folder)
        {
            m_Report = report;
            m_Folder = folder;
        }

        public void Print(Stream inputStream, string fileName)
        {
            string name = Path.GetFileName(string.IsNullOrWhiteSpace(fileName) ? "print.pdf" : fileName);
            if (!name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                name += ".pdf";
            string folder = m_Folder();
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // The document is saved as a PDF file in the output folder, where Android's print
            // framework would open a print dialog instead.
            using (var file = File.Create(path))
                inputStream.CopyTo(file);
            m_Report($"[printer] printed {name} -> {path} ({new FileInfo(path).Length} bytes)");
        }
    }

    /// <summary>Image scaling: the picture is made to fit width x height with ImageMagick's convert.</summary>
    sealed class MediaService : IMediaService
    {
        readonly Action<string> m_Report;

        public MediaService(Action<string> report) => m_Report = report;

        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            string folder = Path.Combine(Path.GetTempPath(), "terminalhost-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string input = Path.Combine(folder, "in");
                string output = Path.Combine(folder, "out.jpg");
                File.WriteAllBytes(input, imageData);
                var result = Tool.Run("convert", input, "-auto-orient", "-resize", $"{(int)width}x{(int)height}", output);
                if (result != null || !File.Exists(output))
                {
                    m_Report("[device] the photo could not be scaled (" + result + "); it is sent as taken");
                    return imageData;
                }
                var resized = File.ReadAllBytes(output);
                m_Report($"[device] photo scaled to fit {(int)width}x{(int)height} ({imageData.Length} -> {resized.Length} bytes)");
                return resized;
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>Text recognition on a picture file with tesseract.</summary>
    sealed class TextRecognitionService : IMLKitService
    {
        readonly Action<string> m_Report;

        public TextRecognitionService(Action<string> report) => m_Report = report;

        public Task<string> AnalyzeFromFile(string path)
        {
            return Task.Run(() =>
            {
                string text = null;
                var result = Tool.Run("tesseract", new[] { path, "stdout" }, s => text = s);
                if (result != null)
                {
                    m_Report("[device] no text read from the picture (" + result + ")");
                    return string.Empty;
                }
                text = (text ?? "").Trim();
                m_Report("[device] text read from the picture: " + text.Replace("\n", " / "));
                return text;
            });
        }
    }

    static class Tool
    {
        public static string Run(string program, params string[] arguments) => Run(program, arguments, null);

        /// <summary>Runs a Debian tool; returns null when it succeeded, else what went wrong.</summary>
        public static string Run(string program, string[] arguments, Action<string> output)
        {
            var start = new ProcessStartInfo(program) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (var argument in arguments)
                start.ArgumentList.Add(argument);
            try
            {
                using (var process = Process.Start(start))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    output?.Invoke(text);
                    return process.ExitCode == 0 ? null : $"{program} failed: {error.Result.Trim()}";
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return program + " is not installed";
            }
        }
    }
}
