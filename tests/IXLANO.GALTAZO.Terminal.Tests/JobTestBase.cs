using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// A person at the device: each test gets its own back end (GaltazoApi over fresh sample data)
    /// and data folder, starts the app in TerminalHost and works it through host commands, finding
    /// the elements by what the screen shows. A failed look shows the transcript so far.
    /// </summary>
    public abstract class JobTestBase : IDisposable
    {
        private readonly StringBuilder m_Transcript = new StringBuilder();
        private GaltazoApiServer m_Server;
        private Process m_Host;
        private int m_StoppedPort;

        protected JobTestBase()
        {
            DataDirectory = Path.Combine(Path.GetTempPath(), "galtazo-jobs", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDirectory);
        }

        protected string DataDirectory { get; }

        protected string OutputDirectory => Path.Combine(DataDirectory, "out");

        /// <summary>What the last command left on the screen (with the host's notes above it).</summary>
        protected string Screen { get; private set; }

        /// <summary>
        /// Switches the device on (again, on the same data folder) and starts the app: the TerminalHost
        /// program, fed one command a line. (Its in-process Host waits for an idle thread pool, which the
        /// test runner's own busy threads never give, so each command would run into MaxWait.)
        /// </summary>
        protected string Start(bool mock = false, string manufacturer = null)
        {
            StopHost();
            if (!mock && m_Server == null)
            {
                m_Server = new GaltazoApiServer();
            }
            ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "TerminalHost.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(DataDirectory);
            start.ArgumentList.Add(mock ? "--mock" : "--backend");
            if (!mock)
            {
                start.ArgumentList.Add(m_Server.Url);
            }
            if (manufacturer != null)
            {
                start.ArgumentList.Add("--manufacturer");
                start.ArgumentList.Add(manufacturer);
            }
            m_Host = Process.Start(start);
            m_Host.ErrorDataReceived += (sender, e) => { };
            m_Host.BeginErrorReadLine();
            m_Transcript.AppendLine("=== device started");
            return Run("show");
        }

        protected void StopHost()
        {
            if (m_Host == null)
            {
                return;
            }
            try
            {
                m_Host.StandardInput.WriteLine("quit");
                m_Host.StandardInput.Flush();
            }
            catch (IOException)
            {
            }
            if (!m_Host.WaitForExit(10000))
            {
                m_Host.Kill(true);
            }
            m_Host.Dispose();
            m_Host = null;
        }

        /// <summary>
        /// One host command; the app must not crash on it. The program echoes each line it reads
        /// before it runs it, so a "show" sent behind the command marks the end of its screen.
        /// </summary>
        protected string Run(string command)
        {
            m_Host.StandardInput.WriteLine(command);
            m_Host.StandardInput.WriteLine("show");
            m_Host.StandardInput.Flush();
            StringBuilder screen = new StringBuilder();
            bool echoed = false;
            for (string line = ReadLine(); line != "> show" || !echoed; line = ReadLine())
            {
                if (echoed)
                {
                    screen.Append(line).Append('\n');
                }
                echoed = echoed || line == "> " + command;
            }
            Screen = screen.ToString();
            m_Transcript.Append("> ").AppendLine(command).Append(Screen);
            Assert.False(Screen.Contains("!! the app crashed"), "the app crashed" + Tail());
            return Screen;
        }

        private string ReadLine()
        {
            Task<string> read = m_Host.StandardOutput.ReadLineAsync();
            Assert.True(read.Wait(TimeSpan.FromSeconds(120)), "the host gives no answer" + Tail());
            Assert.True(read.Result != null, "the host has ended" + Tail());
            return read.Result;
        }

        protected string Tap(string text, string row = null) => Run("tap " + N(text, row));

        protected string Type(string text, string value) => Run("type " + N(text) + " " + value);

        /// <summary>Types into the k-th entry on the screen (from 0).</summary>
        protected string TypeEntry(int k, string value)
        {
            MatchCollection entries = Regex.Matches(Screen, @"\[(\d+)\] entry ");
            Assert.True(entries.Count > k, "no entry " + k + Tail());
            return Run("type " + entries[k].Groups[1].Value + " " + value);
        }

        /// <summary>Selects the row that shows <paramref name="text"/> in the first list on the screen.</summary>
        protected string Select(string text) => Run("select " + N("list, ") + " " + RowOf(text));

        /// <summary>The lines of the list row that shows <paramref name="text"/>.</summary>
        protected string Row(string text)
        {
            string[] lines = Screen.Split('\n');
            int from = Array.FindIndex(lines, l => Regex.IsMatch(l, @"^\s+row \d+") && l.Contains(text));
            Assert.True(from >= 0, "no row showing '" + text + "'" + Tail());
            int to = Array.FindIndex(lines, from + 1, l => !l.StartsWith("      ") || Regex.IsMatch(l, @"^\s+row \d+"));
            return string.Join("\n", lines, from, (to < 0 ? lines.Length : to) - from);
        }

        protected string Pick(string text, string item) => Run("pick " + N(text) + " " + item);

        protected string Answer(string button) => Run("answer " + button);

        /// <summary>
        /// The number of the element nearest before <paramref name="text"/> on its line, looked up
        /// in the list row that shows <paramref name="row"/> when given.
        /// </summary>
        protected int N(string text, string row = null)
        {
            string[] lines = (row == null ? Screen : Row(row)).Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int at = lines[i].IndexOf(text, StringComparison.Ordinal);
                MatchCollection numbers = at < 0 ? null : Regex.Matches(lines[i].Substring(0, at), @"\[(\d+)\]");
                if (numbers != null && numbers.Count > 0)
                {
                    return int.Parse(numbers[numbers.Count - 1].Groups[1].Value);
                }
            }
            Assert.Fail("no element '" + text + "' on the screen" + Tail());
            return 0;
        }

        protected void See(params string[] texts)
        {
            foreach (string text in texts)
            {
                Assert.True(Screen.Contains(text), "'" + text + "' is not seen" + Tail());
            }
        }

        protected void NotSee(string text)
        {
            Assert.False(Screen.Contains(text), "'" + text + "' is seen" + Tail());
        }

        /// <summary>The back end goes away, as on a network failure: every later call of the app fails.</summary>
        protected void StopBackEnd()
        {
            m_StoppedPort = m_Server.Port;
            m_Server.Dispose();
            m_Server = null;
        }

        /// <summary>The back end comes back at the same address, over fresh sample data.</summary>
        protected void RestartBackEnd()
        {
            m_Server = GaltazoApiServer.OnPort(m_StoppedPort);
        }

        /// <summary>A fresh device: the endpoint configured, then the user logged in (Bookings tab).</summary>
        protected string LogIn(string user = "anna", string password = "anna123", bool mock = false)
        {
            Start(mock);
            Type("(API Endpoint Name)", GaltazoApiServer.Endpoint);
            Tap("<Save and Test>");
            Answer("OK");
            Type("(Username)", user);
            Type("(Password)", password);
            return Tap("<Login>");
        }

        /// <summary>Logged in with North Terminal chosen in Settings, back on the Bookings tab.</summary>
        protected string LogInAtTerminal(string user = "anna", string password = "anna123", bool mock = false)
        {
            LogIn(user, password, mock);
            Run("tab Settings");
            Pick("Select Terminal", "North Terminal");
            return Run("tab Bookings");
        }

        /// <summary>From the Arriving orders: the transaction of an order started (or joined).</summary>
        protected string OpenArrivingOrder(string orderID)
        {
            Run("tab Orders");
            Select(orderID);
            Answer("Yes");
            See("(TerminalCheckInPage)");
            return Screen;
        }

        /// <summary>The index of the list row that shows <paramref name="text"/>.</summary>
        protected int RowOf(string text)
        {
            Match row = Regex.Matches(Screen, @"^\s+row (\d+)[^\n]*$", RegexOptions.Multiline).FirstOrDefault(m => m.Value.Contains(text));
            Assert.True(row != null, "no row showing '" + text + "'" + Tail());
            return int.Parse(row.Groups[1].Value);
        }

        protected string Tail()
        {
            string all = m_Transcript.ToString();
            return Environment.NewLine + "--- transcript (end) ---" + Environment.NewLine + (all.Length > 6000 ? all.Substring(all.Length - 6000) : all);
        }

        public void Dispose()
        {
            StopHost();
            m_Server?.Dispose();
            try
            {
                Directory.Delete(DataDirectory, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
