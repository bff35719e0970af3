/*
 * Implements the data store operations as REST calls. Each public method builds a relative route,
 * with a query string or a body object, and passes it to SendAsync, which serialises the body as
 * JSON. SendContentAsync then sends it through the shared HttpClient, throws on an error status
 * and deserialises the reply. CreateRequest attaches the session key to every request at send
 * time. BuildApiClient must have run before any call, so the constructor calls it; it and
 * Authenticate both clear the two cached lists, which GetMyTerminalsAsync and
 * GetPackagingUnitsAsync refill on demand.
 */
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Terminal.Services
{
    /// <summary>
    /// The production data store: every server call is one HTTP request with a JSON body to the
    /// GALTAZO back end at App.AzureBackendUrl/App.ApiEndpoint. The barcode buffer and the history
    /// items stay on the device, in memory.
    /// </summary>
    public class AzureDataStore : LocalDataStore, IDataStore
    {
        /// <summary>
        /// The request header that carries App.GlobalState.APISessionKey once the user has logged
        /// in.
        /// </summary>
        public const string SessionKeyHeader = "X-Session-Key";

        /// <summary>
        /// One shared PATCH method instance serves all PATCH routes instead of a new one per call.
        /// </summary>
        private static readonly HttpMethod m_PatchMethod = new HttpMethod("PATCH");

        /// <summary>
        /// Replaced each time BuildApiClient runs; every call reads this field when it sends, so a
        /// rebuilt client is used from the next call on.
        /// </summary>
        private HttpClient m_HttpClient;


        /// <summary>
        /// Cache for GetMyTerminalsAsync; null means not loaded, and both BuildApiClient and
        /// Authenticate set it back to null.
        /// </summary>
        private ICollection<TerminalDetails> m_MyTerminals;
        /// <summary>
        /// Cache for GetPackagingUnitsAsync, with the same null-means-not-loaded rule and the same
        /// resets.
        /// </summary>
        private ICollection<PackagingUnit> m_PackagingUnits;

        /// <summary>
        /// Builds the client once here, so an endpoint stored by an earlier run works without a
        /// visit to the Configure Connection page.
        /// </summary>
        public AzureDataStore()
        {
            BuildApiClient();
        }

        #region MACROFUNCIONES

        /// <summary>
        /// Points the client at App.AzureBackendUrl + "/" + App.ApiEndpoint; runs again whenever
        /// the endpoint name changes. The cached lists belong to the old server and are dropped.
        /// </summary>
        public void BuildApiClient()
        {
            string baseUrl = App.AzureBackendUrl.TrimEnd('/') + "/" + Uri.EscapeDataString(App.ApiEndpoint ?? string.Empty) + "/";

            // The Uri constructor throws if the combined URL is not absolute, so a bad backend URL
            // fails here and not on the first call.
            m_HttpClient = new HttpClient { BaseAddress = new Uri(baseUrl) };
            m_MyTerminals = null;
            m_PackagingUnits = null;
        }

        #endregion MACROFUNCIONES

        /// <summary>
        /// Answers the user whose Token is the new session key, or null when the server does not
        /// know the credentials; a refusal with a message throws that message.
        /// </summary>
        public async Task<User> Authenticate(string username, string password)
        {
            // The credentials go as a JSON body with Username and Password. An error status throws
            // with the server's text, and an empty success body deserialises to default, which is
            // null.
            User user = await SendAsync<User>(HttpMethod.Post, "authenticate", new { Username = username, Password = password });

            // Cached lists belong to the previous user.
            m_MyTerminals = null;
            m_PackagingUnits = null;

            return user;
        }

        #region FUNCIONES DE MIS CAMIONES, TERMINALS

        /// <summary>
        /// Any answer other than success (unknown endpoint name, unknown session key) gives
        /// DateTime.MinValue, which the callers read as "no connection"; only an unreachable server
        /// throws.
        /// </summary>
        public async Task<DateTime> GetServerTimeAsync()
        {
            // Sent directly instead of through SendContentAsync, because that helper would throw
            // on an error status, while this method must return MinValue.
            using (HttpRequestMessage request = CreateRequest(HttpMethod.Get, "servertime", null))
            using (HttpResponseMessage response = await m_HttpClient.SendAsync(request))
            {
                if (!response.IsSuccessStatusCode)
                {
                    return DateTime.MinValue;
                }

                // The body is a JSON string literal, which Json.NET reads as a DateTime.
                return JsonConvert.DeserializeObject<DateTime>(await response.Content.ReadAsStringAsync());
            }
        }

        public Task<IEnumerable<Shipper.Globals.Models.Terminal>> GetTerminalsAsync(double latitude, double longitude, decimal radiusInMeters, TerminalStatus terminalStatus)
        {
            // Coordinates and radius are written with the invariant culture, so a device set to a
            // comma-decimal culture still sends 41.5 and not 41,5; the status enum is written by
            // its name.
            return SendAsync<IEnumerable<Shipper.Globals.Models.Terminal>>(HttpMethod.Get,
                $"terminals?latitude={Format(latitude)}&longitude={Format(longitude)}&radius={Format(radiusInMeters)}&status={terminalStatus}");
        }

        /// <summary>
        /// Loads once per user and endpoint; forceRefresh loads again.
        /// </summary>
        public async Task<ICollection<TerminalDetails>> GetMyTerminalsAsync(bool forceRefresh)
        {
            // Loads when the cache is empty or a refresh is forced. If the request throws, nothing
            // is assigned and the previous cache stays; otherwise every caller gets the same list
            // instance until the next load.
            if (forceRefresh || m_MyTerminals == null)
            {
                // The answer is read as a List so that it satisfies the ICollection return type.
                m_MyTerminals = await SendAsync<List<TerminalDetails>>(HttpMethod.Get, "terminals/mine");
            }

            return m_MyTerminals;
        }

        public Task<Shipper.Globals.Models.Terminal> GetCustomerTerminalAsync(int id)
        {
            return SendAsync<Shipper.Globals.Models.Terminal>(HttpMethod.Get, $"terminals/{id}");
        }

        public Task<TrackLogCreateResult> CreateTrackLogAsync(TrackLogCreateRequest trackLogCreateRequest)
        {
            return SendAsync<TrackLogCreateResult>(HttpMethod.Post, "tracklogs", trackLogCreateRequest);
        }

        #endregion FUNCIONES DE MIS CAMIONES, TERMINALS

        #region FUNCIONES DE TMS

        public Task<IEnumerable<TerminalEntryShippingOrderInfo>> GetShippingOrderArrivingAsync(int terminalID, DateTime dtStart, DateTime dtEnd)
        {
            // Both dates go through Format(DateTime) as escaped round-trip strings, so the ':' and
            // any '+' of an offset survive in the query; an unescaped '+' would be read as a
            // space.
            return SendAsync<IEnumerable<TerminalEntryShippingOrderInfo>>(HttpMethod.Get, $"terminals/{terminalID}/arriving?start={Format(dtStart)}&end={Format(dtEnd)}");
        }

        public Task<IEnumerable<TerminalDepartureShippingOrderInfo>> GetShippingOrderDepartingAsync(int terminalID, DateTime dtStart, DateTime dtEnd)
        {
            return SendAsync<IEnumerable<TerminalDepartureShippingOrderInfo>>(HttpMethod.Get, $"terminals/{terminalID}/departing?start={Format(dtStart)}&end={Format(dtEnd)}");
        }

        public Task<TerminalTransaction> CreateTerminalTransactionAsync(TerminalTransactionCreateRequest terminalTransactionNew)
        {
            return SendAsync<TerminalTransaction>(HttpMethod.Post, "transactions", terminalTransactionNew);
        }

        public Task<TerminalTransactionProcessBarcodeResponse> PostTerminalTransactionProcessBarcodeAsync(TerminalTransactionProcessBarcodeRequest terminalTransactionProcessBarcodeRequest)
        {
            // The transaction ID is placed in the route and also travels inside the JSON body with
            // the rest of the request.
            return SendAsync<TerminalTransactionProcessBarcodeResponse>(HttpMethod.Post,
                $"transactions/{terminalTransactionProcessBarcodeRequest.TerminalTransactionID}/barcodes", terminalTransactionProcessBarcodeRequest);
        }

        public Task<TerminalTransaction> GetTerminalTransactionAsync(int transactionID)
        {
            return SendAsync<TerminalTransaction>(HttpMethod.Get, $"transactions/{transactionID}");
        }

        public Task<TerminalTransactionCommitResponse> CommitTerminalTransaction(TerminalTransactionCommitRequest terminalTransactionCommitRequest)
        {
            // Same pattern as barcode processing: the ID from the request picks the route, and the
            // whole request is the body.
            return SendAsync<TerminalTransactionCommitResponse>(HttpMethod.Post,
                $"transactions/{terminalTransactionCommitRequest.TerminalTransactionID}/commit", terminalTransactionCommitRequest);
        }

        public Task<bool> DeleteTerminalTransactionAsync(int transactionID)
        {
            // The answer is read as a JSON boolean; an empty success body gives default(bool),
            // which is false.
            return SendAsync<bool>(HttpMethod.Delete, $"transactions/{transactionID}");
        }

        public Task<bool> DeleteTerminalTransactionScanLogAsync(int scanlogID)
        {
            return SendAsync<bool>(HttpMethod.Delete, $"scanlogs/{scanlogID}");
        }

        public Task<bool> RemovePersonWithoutScanlogAsync(int terminalTransactionID, int personID)
        {
            return SendAsync<bool>(HttpMethod.Delete, $"transactions/{terminalTransactionID}/persons/{personID}");
        }

        public Task<int> GetTerminalTransactionStatusAsync(int transactionID)
        {
            // The status comes back as a bare JSON number; an empty success body gives 0.
            return SendAsync<int>(HttpMethod.Get, $"transactions/{transactionID}/status");
        }

        public Task<CargoCreateResponse> CreateNewCargoAndGenerateBarcode(CargoCreateRequest cargoCreateRequest)
        {
            return SendAsync<CargoCreateResponse>(HttpMethod.Post, "cargos", cargoCreateRequest);
        }

        /// <summary>
        /// Loads once per user and endpoint; forceRefresh loads again.
        /// </summary>
        public async Task<ICollection<PackagingUnit>> GetPackagingUnitsAsync(bool forceRefresh)
        {
            if (forceRefresh || m_PackagingUnits == null)
            {
                // Same load-once rule as GetMyTerminalsAsync, with its own cache field.
                m_PackagingUnits = await SendAsync<List<PackagingUnit>>(HttpMethod.Get, "packagingunits");
            }

            return m_PackagingUnits;
        }

        public Task<IEnumerable<TerminalStorageZone>> GetTerminalStorageZonesAsync(int terminalID)
        {
            return SendAsync<IEnumerable<TerminalStorageZone>>(HttpMethod.Get, $"terminals/{terminalID}/storagezones");
        }

        public Task<SearchVehicleResponse> SearchTruckAsync(SearchTruckRequest request)
        {
            return SendAsync<SearchVehicleResponse>(HttpMethod.Post, "trucks/search", request);
        }

        /// <summary>
        /// The picture is copied before sending, so the caller's stream is read but neither moved
        /// past nor closed by the request.
        /// </summary>
        public async Task<SearchVehicleResponse> DetectTruckFromPictureAsync(Stream stream)
        {
            // CopyToAsync reads the caller's stream from its current position to its end, so a
            // stream already read must be rewound before it is passed in.
            using (MemoryStream picture = new MemoryStream())
            {
                await stream.CopyToAsync(picture);

                ByteArrayContent content = new ByteArrayContent(picture.ToArray());
                // Sent as raw bytes with an octet-stream type instead of JSON, which is why this
                // call goes to SendContentAsync directly.
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");

                return await SendContentAsync<SearchVehicleResponse>(HttpMethod.Post, "trucks/detect", content);
            }
        }

        public Task<int> GenerateDeliveryShippingOrder(TerminalDepartureGenerateShippingOrderRequest request)
        {
            return SendAsync<int>(HttpMethod.Post, "deliveryorders", request);
        }

        public Task<TerminalDepartureShippingOrderInfo> GetTerminalDepartureShippingOrderInfo(int orderID)
        {
            return SendAsync<TerminalDepartureShippingOrderInfo>(HttpMethod.Get, $"departureorders/{orderID}");
        }

        public Task<byte[]> GetShippingOrderPdfAsync(int orderID)
        {
            // The PDF comes back inside a JSON reply; Json.NET reads a base64 string into byte[].
            return SendAsync<byte[]>(HttpMethod.Get, $"shippingorders/{orderID}/pdf");
        }

        public Task<byte[]> GetShippingOrderDeliveryNotesPdfAsync(int orderID)
        {
            return SendAsync<byte[]>(HttpMethod.Get, $"shippingorders/{orderID}/deliverynotes/pdf");
        }

        #endregion FUNCIONES DE TMS

        #region FUNCIONES DE EXISTENCIAS DE ALMACEN

        /// <summary>
        /// The barcode goes in the query string, since labels such as "StorageZone:3" are not
        /// plain path segments.
        /// </summary>
        public Task<int> GetCargoByBarcodeAsync(string barcode)
        {
            // A null barcode is sent as an empty value, and escaping keeps separators intact:
            // "StorageZone:3" becomes barcode=StorageZone%3A3.
            return SendAsync<int>(HttpMethod.Get, $"cargos/lookup?barcode={Uri.EscapeDataString(barcode ?? string.Empty)}");
        }

        public Task<Cargo> GetCargoDetailsByIDAsync(int ID)
        {
            return SendAsync<Cargo>(HttpMethod.Get, $"cargos/{ID}");
        }

        public Task<IEnumerable<InventoryAuditInfo>> GetInventoryAuditsAsync(int terminalID)
        {
            return SendAsync<IEnumerable<InventoryAuditInfo>>(HttpMethod.Get, $"terminals/{terminalID}/inventoryaudits");
        }

        public Task<InventoryAudit> GetInventoryAuditAsync(int ID)
        {
            return SendAsync<InventoryAudit>(HttpMethod.Get, $"inventoryaudits/{ID}");
        }

        public Task<InventoryAuditResponse> BeginInventoryAuditTerminalTransactionAsync(InventoryAuditRequest beginRequest)
        {
            // Begin and reset use the same request and response types and differ only in the last
            // route segment.
            return SendAsync<InventoryAuditResponse>(HttpMethod.Post, $"transactions/{beginRequest.TerminalTransactionID}/inventoryaudit/begin", beginRequest);
        }

        public Task<InventoryAuditResponse> ResetInventoryAuditTerminalTransactionAsync(InventoryAuditRequest resetRequest)
        {
            return SendAsync<InventoryAuditResponse>(HttpMethod.Post, $"transactions/{resetRequest.TerminalTransactionID}/inventoryaudit/reset", resetRequest);
        }

        #endregion FUNCIONES DE EXISTENCIAS DE ALMACEN

        #region TERMINAL TRANSACTION - SCANLOG

        public Task<TerminalTransactionScanLogEntryAttachmentCreateResponse> PostTerminalTransactionScanLogAttachment(TerminalTransactionScanLogEntryAttachment attachment)
        {
            // The attachment is routed by its scan log entry ID and sent whole as the body.
            return SendAsync<TerminalTransactionScanLogEntryAttachmentCreateResponse>(HttpMethod.Post,
                $"scanlogs/{attachment.TerminalTransactionScanLogEntryID}/attachments", attachment);
        }

        #endregion TERMINAL TRANSACTION - SCANLOG

        #region FUNCIONES DE CARGO

        public Task<bool> PutUpdateCargo(Cargo cargo)
        {
            // PUT sends the whole cargo as the body, with its ID also in the route.
            return SendAsync<bool>(HttpMethod.Put, $"cargos/{cargo.ID}", cargo);
        }

        public Task<DocumentCreateResponse> PostCreateCargoDocument(CargoDocumentCreateRequest request)
        {
            return SendAsync<DocumentCreateResponse>(HttpMethod.Post, $"cargos/{request.CargoID}/documents", request);
        }

        public Task<bool> PostUpdateCargo(CargoUpdateRequest request)
        {
            // Unlike PutUpdateCargo, the cargo ID is not in the route here; it travels only inside
            // the request body.
            return SendAsync<bool>(HttpMethod.Post, "cargos/update", request);
        }

        #endregion FUNCIONES DE CARGO

        #region FUNCIONES DE TERMINAL TRANSACTION

        public Task<TerminalTransaction> PatchTerminalTransactionScanLogStorageZone(int ScanlogID, int StorageZoneID)
        {
            // A PATCH with no body: both IDs travel in the route, and the reply is the updated
            // transaction.
            return SendAsync<TerminalTransaction>(m_PatchMethod, $"scanlogs/{ScanlogID}/storagezone/{StorageZoneID}");
        }

        #endregion FUNCIONES DE TERMINAL TRANSACTION

        #region FUNCIONES DE TERMINAL LOADING BAY

        public Task<IEnumerable<TerminalLoadingBay>> GetTerminalLoadingBaysAsync(int terminalID)
        {
            return SendAsync<IEnumerable<TerminalLoadingBay>>(HttpMethod.Get, $"terminals/{terminalID}/loadingbays");
        }

        /// <summary>
        /// A missing loading bay is left out of the query; the server reads it as "all bays".
        /// </summary>
        public Task<IEnumerable<TerminalBooking>> GetTerminalBookingsAsync(int terminalID, int? terminalLoadingBayID, DateTime dtStart, DateTime dtEnd)
        {
            // With bay 7 the query ends in "&bay=7"; with null it ends right after the end date.
            string bay = terminalLoadingBayID.HasValue ? $"&bay={terminalLoadingBayID.Value}" : string.Empty;
            return SendAsync<IEnumerable<TerminalBooking>>(HttpMethod.Get, $"terminals/{terminalID}/bookings?start={Format(dtStart)}&end={Format(dtEnd)}{bay}");
        }

        public Task<IEnumerable<ShippingOrderInfo>> GetTerminalBookingShippingOrdersAsync(int bookingID)
        {
            return SendAsync<IEnumerable<ShippingOrderInfo>>(HttpMethod.Get, $"bookings/{bookingID}/shippingorders");
        }

        public Task<bool> PatchBookingVehicleArrival(int bookingID, DateTime ddtmReference)
        {
            // The reference time is sent in the query as an escaped round-trip string, and there
            // is no body.
            return SendAsync<bool>(m_PatchMethod, $"bookings/{bookingID}/arrival?at={Format(ddtmReference)}");
        }

        public Task<bool> PatchBookingVehicleDeparture(int bookingID, DateTime ddtmReference)
        {
            return SendAsync<bool>(m_PatchMethod, $"bookings/{bookingID}/departure?at={Format(ddtmReference)}");
        }

        #endregion FUNCIONES DE TERMINAL LOADING BAY

        #region FUNCIONES DE SHIPPING ORDERS

        public Task<TerminalShippingOrder> GetTerminalShippingOrder(int ID, int transactionID)
        {
            // The transaction ID goes in the query, next to the order ID in the path.
            return SendAsync<TerminalShippingOrder>(HttpMethod.Get, $"shippingorders/{ID}?transaction={transactionID}");
        }

        #endregion FUNCIONES DE SHIPPING ORDERS

        #region HTTP

        /// <summary>
        /// Sends one call with the body, if any, as JSON and reads the JSON answer.
        /// </summary>
        private Task<T> SendAsync<T>(HttpMethod method, string route, object body = null)
        {
            // A null body sends no content at all rather than the JSON literal null; GET, DELETE
            // and the PATCH calls rely on this.
            HttpContent content = body == null ? null : new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return SendContentAsync<T>(method, route, content);
        }

        /// <summary>
        /// An error answer throws an Exception with the server's message, the same message the
        /// MockDataStore throws, so the pages show the same text either way.
        /// </summary>
        private async Task<T> SendContentAsync<T>(HttpMethod method, string route, HttpContent content)
        {
            using (HttpRequestMessage request = CreateRequest(method, route, content))
            using (HttpResponseMessage response = await m_HttpClient.SendAsync(request))
            {
                // The body is read before the status check so that an error reply's text can
                // become the exception message.
                string text = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode)
                {
                    // An empty or blank error body falls back to the status code and reason, such
                    // as "404 Not Found".
                    throw new Exception(string.IsNullOrWhiteSpace(text) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : text);
                }

                // An empty success body yields default(T): null for objects, false for bool and 0
                // for int, which callers receive instead of an exception.
                return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
            }
        }

        /// <summary>
        /// The session key is read for each call, so a new login takes effect at once.
        /// </summary>
        private HttpRequestMessage CreateRequest(HttpMethod method, string route, HttpContent content)
        {
            // The route stays relative so that it resolves against the client's BaseAddress; a
            // query string in the route is kept as part of it.
            HttpRequestMessage request = new HttpRequestMessage(method, new Uri(route, UriKind.Relative)) { Content = content };

            string sessionKey = App.GlobalState.APISessionKey;
            // Before login the key is empty, so no header is sent at all rather than an empty one.
            if (!string.IsNullOrEmpty(sessionKey))
            {
                request.Headers.Add(SessionKeyHeader, sessionKey);
            }

            return request;
        }

        private static string Format(DateTime value)
        {
            // The "o" format keeps the Kind: a UTC value ends in "Z", a local value carries its
            // offset, such as +02:00, and an unspecified one has neither; the server receives it
            // exactly like that.
            return Uri.EscapeDataString(value.ToString("o", CultureInfo.InvariantCulture));
        }

        private static string Format(IFormattable value)
        {
            // Serves the double and decimal parameters; the null format is the general one, so
            // 41.5 stays "41.5" in every device culture.
            return value.ToString(null, CultureInfo.InvariantCulture);
        }

        #endregion HTTP
    }
}
