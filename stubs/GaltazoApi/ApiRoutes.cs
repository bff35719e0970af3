// Stand-in for the GALTAZO back-end server: the routes AzureDataStore calls, each handed to the
// IDataStore member of the same job on a MockDataStore (see BackEnd).
using System.IO;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace GaltazoApi
{
    public static class ApiRoutes
    {
        public static void Map(RouteGroupBuilder api, BackEnd backEnd)
        {
            api.MapPost("authenticate", (HttpRequest request) => backEnd.Authenticate(request));
            api.MapGet("servertime", (HttpRequest request) => backEnd.CallBeforeLogin(request, s => s.GetServerTimeAsync()));

            // Terminals
            api.MapGet("terminals", (HttpRequest request, double latitude, double longitude, decimal radius, TerminalStatus status) =>
                backEnd.Call(request, s => s.GetTerminalsAsync(latitude, longitude, radius, status)));
            api.MapGet("terminals/mine", (HttpRequest request) => backEnd.Call(request, s => s.GetMyTerminalsAsync(true)));
            api.MapGet("terminals/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetCustomerTerminalAsync(id)));
            api.MapPost("tracklogs", (HttpRequest request) => backEnd.Call<TrackLogCreateRequest, TrackLogCreateResult>(request, (s, b) => s.CreateTrackLogAsync(b)));
            api.MapGet("terminals/{id:int}/arriving", (HttpRequest request, int id, string start, string end) =>
                backEnd.Call(request, s => s.GetShippingOrderArrivingAsync(id, BackEnd.ParseDate(start), BackEnd.ParseDate(end))));
            api.MapGet("terminals/{id:int}/departing", (HttpRequest request, int id, string start, string end) =>
                backEnd.Call(request, s => s.GetShippingOrderDepartingAsync(id, BackEnd.ParseDate(start), BackEnd.ParseDate(end))));
            api.MapGet("terminals/{id:int}/storagezones", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetTerminalStorageZonesAsync(id)));
            api.MapGet("terminals/{id:int}/inventoryaudits", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetInventoryAuditsAsync(id)));
            api.MapGet("terminals/{id:int}/loadingbays", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetTerminalLoadingBaysAsync(id)));
            api.MapGet("terminals/{id:int}/bookings", (HttpRequest request, int id, string start, string end, int? bay) =>
                backEnd.Call(request, s => s.GetTerminalBookingsAsync(id, bay, BackEnd.ParseDate(start), BackEnd.ParseDate(end))));

            // Terminal transactions and their scan logs
            api.MapPost("transactions", (HttpRequest request) =>
                backEnd.Call<TerminalTransactionCreateRequest, TerminalTransaction>(request, (s, b) => s.CreateTerminalTransactionAsync(b)));
            api.MapGet("transactions/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetTerminalTransactionAsync(id)));
            api.MapGet("transactions/{id:int}/status", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetTerminalTransactionStatusAsync(id)));
            api.MapPost("transactions/{id:int}/barcodes", (HttpRequest request) =>
                backEnd.Call<TerminalTransactionProcessBarcodeRequest, TerminalTransactionProcessBarcodeResponse>(request, (s, b) => s.PostTerminalTransactionProcessBarcodeAsync(b)));
            api.MapPost("transactions/{id:int}/commit", (HttpRequest request) =>
                backEnd.Call<TerminalTransactionCommitRequest, TerminalTransactionCommitResponse>(request, (s, b) => s.CommitTerminalTransaction(b)));
            api.MapDelete("transactions/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.DeleteTerminalTransactionAsync(id)));
            api.MapDelete("transactions/{id:int}/persons/{personID:int}", (HttpRequest request, int id, int personID) =>
                backEnd.Call(request, s => s.RemovePersonWithoutScanlogAsync(id, personID)));
            api.MapPost("transactions/{id:int}/inventoryaudit/begin", (HttpRequest request) =>
                backEnd.Call<InventoryAuditRequest, InventoryAuditResponse>(request, (s, b) => s.BeginInventoryAuditTerminalTransactionAsync(b)));
            api.MapPost("transactions/{id:int}/inventoryaudit/reset", (HttpRequest request) =>
                backEnd.Call<InventoryAuditRequest, InventoryAuditResponse>(request, (s, b) => s.ResetInventoryAuditTerminalTransactionAsync(b)));
            api.MapDelete("scanlogs/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.DeleteTerminalTransactionScanLogAsync(id)));
            api.MapPost("scanlogs/{id:int}/attachments", (HttpRequest request) =>
                backEnd.Call<TerminalTransactionScanLogEntryAttachment, TerminalTransactionScanLogEntryAttachmentCreateResponse>(request, (s, b) => s.PostTerminalTransactionScanLogAttachment(b)));
            api.MapMethods("scanlogs/{id:int}/storagezone/{zoneID:int}", new[] { "PATCH" }, (HttpRequest request, int id, int zoneID) =>
                backEnd.Call(request, s => s.PatchTerminalTransactionScanLogStorageZone(id, zoneID)));

            // Cargo
            api.MapPost("cargos", (HttpRequest request) => backEnd.Call<CargoCreateRequest, CargoCreateResponse>(request, (s, b) => s.CreateNewCargoAndGenerateBarcode(b)));
            api.MapGet("cargos/lookup", (HttpRequest request, string barcode) => backEnd.Call(request, s => s.GetCargoByBarcodeAsync(barcode)));
            api.MapGet("cargos/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetCargoDetailsByIDAsync(id)));
            api.MapPut("cargos/{id:int}", (HttpRequest request) => backEnd.Call<Cargo, bool>(request, (s, b) => s.PutUpdateCargo(b)));
            api.MapPost("cargos/update", (HttpRequest request) => backEnd.Call<CargoUpdateRequest, bool>(request, (s, b) => s.PostUpdateCargo(b)));
            api.MapPost("cargos/{id:int}/documents", (HttpRequest request) =>
                backEnd.Call<CargoDocumentCreateRequest, DocumentCreateResponse>(request, (s, b) => s.PostCreateCargoDocument(b)));
            api.MapGet("packagingunits", (HttpRequest request) => backEnd.Call(request, s => s.GetPackagingUnitsAsync(true)));

            // Trucks, delivery orders and their papers
            api.MapPost("trucks/search", (HttpRequest request) => backEnd.Call<SearchTruckRequest, SearchVehicleResponse>(request, (s, b) => s.SearchTruckAsync(b)));
            api.MapPost("trucks/detect", async (HttpRequest request) =>
            {
                MemoryStream picture = new MemoryStream();
                await request.Body.CopyToAsync(picture);
                picture.Position = 0;
                return await backEnd.Call(request, s => s.DetectTruckFromPictureAsync(picture));
            });
            api.MapPost("deliveryorders", (HttpRequest request) =>
                backEnd.Call<TerminalDepartureGenerateShippingOrderRequest, int>(request, (s, b) => s.GenerateDeliveryShippingOrder(b)));
            api.MapGet("departureorders/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetTerminalDepartureShippingOrderInfo(id)));
            api.MapGet("shippingorders/{id:int}", (HttpRequest request, int id, int? transaction) =>
                backEnd.Call(request, s => s.GetTerminalShippingOrder(id, transaction ?? 0)));
            api.MapGet("shippingorders/{id:int}/pdf", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetShippingOrderPdfAsync(id)));
            api.MapGet("shippingorders/{id:int}/deliverynotes/pdf", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetShippingOrderDeliveryNotesPdfAsync(id)));

            // Inventory audits
            api.MapGet("inventoryaudits/{id:int}", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetInventoryAuditAsync(id)));

            // Bookings
            api.MapGet("bookings/{id:int}/shippingorders", (HttpRequest request, int id) => backEnd.Call(request, s => s.GetTerminalBookingShippingOrdersAsync(id)));
            api.MapMethods("bookings/{id:int}/arrival", new[] { "PATCH" }, (HttpRequest request, int id, string at) =>
                backEnd.Call(request, s => s.PatchBookingVehicleArrival(id, BackEnd.ParseDate(at))));
            api.MapMethods("bookings/{id:int}/departure", new[] { "PATCH" }, (HttpRequest request, int id, string at) =>
                backEnd.Call(request, s => s.PatchBookingVehicleDeparture(id, BackEnd.ParseDate(at))));
        }
    }
}
