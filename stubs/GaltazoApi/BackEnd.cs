// Stand-in for the GALTAZO back-end server: the one gate into the shared sample data (which also holds
// the sessions). Each call gets a MockDataStore over that data whose CurrentUser is the session's user.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Services;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace GaltazoApi
{
    public class BackEnd
    {
        readonly MockData data;

        /// <summary>
        /// Calls run one at a time, so the shared data and its sessions never see two requests at
        /// once.
        /// </summary>
        readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);

        public BackEnd(MockData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Needs no session, and a stale key sent along is ignored. The store opens the session
        /// under the answered user's Token; a null answer (unknown credentials) goes back as JSON
        /// null.
        /// </summary>
        public async Task<IResult> Authenticate(HttpRequest request)
        {
            Credentials credentials = await ReadBody<Credentials>(request) ?? new Credentials();

            await gate.WaitAsync();
            try
            {
                return Json(await new MockDataStore(data).Authenticate(credentials.Username, credentials.Password));
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
            finally
            {
                gate.Release();
            }
        }

        /// <summary>
        /// A call that works before login (the connection test); a key that is sent must still be
        /// known.
        /// </summary>
        public Task<IResult> CallBeforeLogin<T>(HttpRequest request, Func<IDataStore, Task<T>> call)
        {
            return Run(request, false, call);
        }

        /// <summary>
        /// A call for the user of the session key.
        /// </summary>
        public Task<IResult> Call<T>(HttpRequest request, Func<IDataStore, Task<T>> call)
        {
            return Run(request, true, call);
        }

        /// <summary>
        /// A call that takes the JSON body as its argument.
        /// </summary>
        public async Task<IResult> Call<TBody, T>(HttpRequest request, Func<IDataStore, TBody, Task<T>> call)
        {
            TBody body = await ReadBody<TBody>(request);
            return await Run(request, true, store => call(store, body));
        }

        async Task<IResult> Run<T>(HttpRequest request, bool isSessionRequired, Func<IDataStore, Task<T>> call)
        {
            string key = request.Headers[AzureDataStore.SessionKeyHeader];

            await gate.WaitAsync();
            try
            {
                User user = data.GetSessionUser(key);
                if (user == null && (isSessionRequired || !string.IsNullOrEmpty(key)))
                    return Results.Text("Session expired. Please log in again.", statusCode: StatusCodes.Status401Unauthorized);

                return Json(await call(new MockDataStore(data) { CurrentUser = user }));
            }
            catch (Exception ex)
            {
                return Error(ex);
            }
            finally
            {
                gate.Release();
            }
        }

        /// <summary>
        /// Dates travel in the query string in round-trip form ("o"), so their kind survives.
        /// </summary>
        public static DateTime ParseDate(string value)
        {
            return string.IsNullOrEmpty(value) ? default(DateTime) : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        static async Task<T> ReadBody<T>(HttpRequest request)
        {
            using (StreamReader reader = new StreamReader(request.Body))
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        /// <summary>
        /// Newtonsoft on both sides, so the DTOs travel exactly as AzureDataStore reads them.
        /// </summary>
        static IResult Json(object value)
        {
            return Results.Text(JsonConvert.SerializeObject(value), "application/json");
        }

        /// <summary>
        /// The store's refusal goes back with its message as the body, which AzureDataStore throws
        /// again.
        /// </summary>
        static IResult Error(Exception ex)
        {
            return Results.Text(ex.Message, "text/plain", statusCode: StatusCodes.Status400BadRequest);
        }

        class Credentials
        {
            public string Username { get; set; }
            public string Password { get; set; }
        }
    }
}
