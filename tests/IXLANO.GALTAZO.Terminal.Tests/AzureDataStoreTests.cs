/*
 * Starts the GaltazoApi back end as a separate dotnet process on a loopback port and runs
 * AzureDataStore against it. xUnit creates one GaltazoApiServer for the whole AzureDataStoreTests
 * class through IClassFixture and disposes it after the last test. Before each test, the test
 * class's constructor points App at that server's URL and endpoint and clears the session key, so
 * no log-in or endpoint change carries over from one test to the next. The tests then check the
 * answers the store gives on failure: DateTime.MinValue, null, or an exception with the server's
 * message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Services;
using IXLANO.GALTAZO.Terminal.ViewModels;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// The built back-end stand-in (GaltazoApi.dll, copied beside the tests), started on a free
    /// loopback port for the test class and stopped after it.
    /// </summary>
    public sealed class GaltazoApiServer : IDisposable
    {
        public const string Endpoint = "terminal-tests";

        private readonly Process m_Process;

        public string Url { get; }

        public int Port { get; }

        /// <summary>
        /// xUnit needs a public parameterless constructor to build a class fixture; port 0 means
        /// "pick a free one".
        /// </summary>
        public GaltazoApiServer() : this(0)
        {
        }

        /// <summary>A back end that comes back on the port of one that went away.</summary>
        public static GaltazoApiServer OnPort(int port) => new GaltazoApiServer(port);

        /// <summary>On a free port, or on the given one.</summary>
        private GaltazoApiServer(int port)
        {
            if (port == 0)
            {
                // Binding port 0 makes the OS choose a free loopback port; the listener is stopped
                // at once so that the server process can bind that port itself.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
            }
            Port = port;
            Url = "http://127.0.0.1:" + port;

            // Uses the dotnet host named in DOTNET_HOST_PATH when that variable is set, otherwise
            // "dotnet" found on the PATH.
            ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // ArgumentList passes each item as one argument, so a base directory that contains
            // spaces is not split.
            foreach (string argument in new[] { Path.Combine(AppContext.BaseDirectory, "GaltazoApi.dll"), "--port", port.ToString(), "--endpoint", Endpoint })
            {
                start.ArgumentList.Add(argument);
            }
            m_Process = Process.Start(start);
            // The empty handlers plus BeginOutputReadLine and BeginErrorReadLine keep draining the
            // redirected pipes, so the server is never blocked on a full output buffer.
            m_Process.OutputDataReceived += (sender, e) => { };
            m_Process.ErrorDataReceived += (sender, e) => { };
            m_Process.BeginOutputReadLine();
            m_Process.BeginErrorReadLine();

            // Polls every 200 ms for up to 30 seconds, and stops sooner if the process exits, e.g.
            // when the dll is missing. Dispose is called before throwing because a constructor
            // that throws returns no object that xUnit could dispose later.
            DateTime giveUp = DateTime.Now.AddSeconds(30);
            while (!IsAnswering())
            {
                if (m_Process.HasExited || DateTime.Now >= giveUp)
                {
                    Dispose();
                    throw new InvalidOperationException("GaltazoApi did not start on " + Url);
                }
                Thread.Sleep(200);
            }
        }

        private bool IsAnswering()
        {
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // servertime serves as the readiness probe because it answers without a
                    // session key. .Result wraps a refused connection in an AggregateException,
                    // which counts as not answering yet, as does a non-success status.
                    return client.GetAsync(Url + "/" + Endpoint + "/servertime").Result.IsSuccessStatusCode;
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree and then waits up to 10 seconds; if the
            // process already exited, only the handle is released.
            if (!m_Process.HasExited)
            {
                m_Process.Kill(true);
                m_Process.WaitForExit(10000);
            }
            m_Process.Dispose();
        }
    }

    /// <summary>
    /// AzureDataStore's error paths against the real back-end stand-in: the answers the
    /// connection test, the log-in page and the pages' exception handlers rest on.
    /// </summary>
    public class AzureDataStoreTests : TestDevice, IClassFixture<GaltazoApiServer>
    {
        /// <summary>
        /// xUnit builds a new test-class instance for every test, so these static App values are
        /// reset each time, e.g. after the endpoint change made in ServerTime_WorksBeforeLogin.
        /// </summary>
        public AzureDataStoreTests(GaltazoApiServer server)
        {
            App.AzureBackendUrl = server.Url;
            App.ApiEndpoint = GaltazoApiServer.Endpoint;
            App.GlobalState.APISessionKey = "";
        }

        [Fact]
        public async Task ServerTime_WorksBeforeLogin_WrongEndpointGivesMinValue()
        {
            AzureDataStore store = new AzureDataStore();
            // Runs with the empty session key set in the constructor, so the server time must not
            // need a log-in.
            Assert.True(await store.GetServerTimeAsync() > DateTime.MinValue);

            App.ApiEndpoint = "no-such-endpoint";
            // The client is rebuilt after the endpoint change; the failure then comes back as
            // DateTime.MinValue rather than as an exception.
            store.BuildApiClient();

            Assert.Equal(DateTime.MinValue, await store.GetServerTimeAsync());
        }

        [Fact]
        public async Task ConnectionTest_WrongEndpoint_FailsAndPutsTheOldEndpointBack()
        {
            AzureDataStore store = new AzureDataStore();
            // Registered as the IDataStore singleton in DependencyService, so code that resolves
            // IDataStore there gets this same store.
            DependencyService.RegisterSingleton<IDataStore>(store);
            App.GlobalState.APIEndpoint = GaltazoApiServer.Endpoint;
            ConfigureConnectionViewModel viewModel = new ConfigureConnectionViewModel { APIEndpoint = "no-such-endpoint" };

            // ExecuteAsync is awaited because ICommand.Execute is async void and would return
            // before the test could read the result.
            await ((AsyncCommand)viewModel.SaveAndTestCommand).ExecuteAsync();

            Assert.Equal("Connection Failed!", viewModel.ErrorMessage);
            // Both the App value and the persisted GlobalState value must be back to the working
            // endpoint, and the last line proves the store still reaches the server.
            Assert.Equal(GaltazoApiServer.Endpoint, App.ApiEndpoint);
            Assert.Equal(GaltazoApiServer.Endpoint, App.GlobalState.APIEndpoint);
            Assert.True(await store.GetServerTimeAsync() > DateTime.MinValue);
        }

        [Fact]
        public async Task Authenticate_WrongPasswordGivesNull_RightGivesAKeyTheNextCallsCarry()
        {
            AzureDataStore store = new AzureDataStore();
            // A wrong password comes back as null, not as an exception.
            Assert.Null(await store.Authenticate("anna", "wrong"));

            User user = await store.Authenticate("anna", "anna123");
            App.GlobalState.CurrentUser = user;

            // Terminals 2, 3 and 4 are what the back end gives this user; the IDs are sorted, so
            // the order the server sends does not matter.
            Assert.Equal(new[] { 2, 3, 4 }, (await store.GetMyTerminalsAsync(true)).Select(x => x.ID).OrderBy(x => x));
        }

        [Fact]
        public async Task UnknownSessionKey_ThrowsTheSessionMessage_AndFailsTheServerTime()
        {
            AzureDataStore store = new AzureDataStore();
            // A key the server never issued, unlike the empty key, which GetServerTimeAsync
            // accepts before log-in.
            App.GlobalState.APISessionKey = "expired-key";

            Exception refused = await Assert.ThrowsAnyAsync<Exception>(() => store.GetMyTerminalsAsync(true));

            Assert.Equal("Session expired. Please log in again.", refused.Message);
            Assert.Equal(DateTime.MinValue, await store.GetServerTimeAsync());
        }

        [Fact]
        public async Task StoreRefusal_ComesBackAsTheSameMessage()
        {
            AzureDataStore store = new AzureDataStore();
            App.GlobalState.CurrentUser = await store.Authenticate("ben", "ben123");
            // The message MockDataStore throws for the unknown order 424242 is the expected text;
            // the remote store has to pass the server's refusal on with exactly that message.
            Exception local = await Assert.ThrowsAnyAsync<Exception>(() => new MockDataStore().GetShippingOrderPdfAsync(424242));

            Exception remote = await Assert.ThrowsAnyAsync<Exception>(() => store.GetShippingOrderPdfAsync(424242));

            Assert.Equal(local.Message, remote.Message);
        }
    }
}
