using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Models;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Services
{
    /// <summary>
    /// Back-end and local-storage contract; BuildApiClient is expected to run before any call that
    /// reaches the server.
    /// </summary>
    public interface IDataStore
    {
        #region MACROFUNCIONES

        void BuildApiClient();

        #endregion MACROFUNCIONES

        Task<User> Authenticate(string username, string password);

        #region FUNCIONES DE MIS CAMIONES, TERMINALS

        Task<DateTime> GetServerTimeAsync();

        /// <summary>
        /// The bool result tells the caller whether the barcode was taken into the local scan
        /// buffer.
        /// </summary>
        bool AddBarcodeToBuffer(string barcode);

        void ClearBarcodeBuffer();

        /// <summary>
        /// Undoes only the most recent buffered barcode, leaving earlier entries in place.
        /// </summary>
        void RemoveLastBarcodeFromBuffer();

        void RemoveScanLogEntry(ScanLogEntry scanLogEntry);

        int GetBarcodesCount();

        /// <summary>
        /// Returns the local buffer as scan log entries; GetBarcodesCount gives the count of the
        /// same buffer.
        /// </summary>
        IEnumerable<ScanLogEntry> GetBarcodeBuffer();

        /// <summary>
        /// The default search is 1000 meters and public terminals only; the radius is a decimal in
        /// meters.
        /// </summary>
        Task<IEnumerable<Shipper.Globals.Models.Terminal>> GetTerminalsAsync(double latitude, double longitude, decimal radiusInMeters = 1000, TerminalStatus terminalStatus = TerminalStatus.Publico);

        /// <summary>
        /// Cached result by default; forceRefresh asks for a fresh load.
        /// </summary>
        Task<ICollection<TerminalDetails>> GetMyTerminalsAsync(bool forceRefresh = false);

        Task<Shipper.Globals.Models.Terminal> GetCustomerTerminalAsync(int id);

        Task<TrackLogCreateResult> CreateTrackLogAsync(TrackLogCreateRequest trackLogCreateRequest);

        #endregion FUNCIONES DE MIS CAMIONES, TERMINALS

        #region HISTORICAL

        Task<bool> AddHistoryItemAsync(HistoryItem item);

        Task<bool> UpdateItemAsync(HistoryItem item);

        Task<bool> RemoveHistoryItemAsync(int id);

        Task<HistoryItem> GetHistoryItemAsync(int id);

        /// <summary>
        /// forceRefresh follows the same caching rule as GetMyTerminalsAsync.
        /// </summary>
        Task<IEnumerable<HistoryItem>> GetHistoryAsync(bool forceRefresh = false);

        #endregion HISTORICAL

        #region FUNCIONES DE TMS

        /// <summary>
        /// Both order queries take a terminal and an inclusive time window; dtStart must not be
        /// after dtEnd.
        /// </summary>
        Task<IEnumerable<TerminalEntryShippingOrderInfo>> GetShippingOrderArrivingAsync(int terminalID, DateTime dtStart, DateTime dtEnd);

        Task<IEnumerable<TerminalDepartureShippingOrderInfo>> GetShippingOrderDepartingAsync(int terminalID, DateTime dtStart, DateTime dtEnd);

        Task<TerminalTransaction> CreateTerminalTransactionAsync(TerminalTransactionCreateRequest terminalTransactionNew);

        /// <summary>
        /// Each scanned barcode inside an open transaction goes through this call, so the
        /// transaction must be created first.
        /// </summary>
        Task<TerminalTransactionProcessBarcodeResponse> PostTerminalTransactionProcessBarcodeAsync(TerminalTransactionProcessBarcodeRequest terminalTransactionProcessBarcodeRequest);

        Task<TerminalTransaction> GetTerminalTransactionAsync(int transactionID);

        /// <summary>
        /// Committing closes the transaction; scans are expected to be processed before this call.
        /// </summary>
        Task<TerminalTransactionCommitResponse> CommitTerminalTransaction(TerminalTransactionCommitRequest terminalTransactionCommitRequest);

        Task<bool> DeleteTerminalTransactionAsync(int transactionID);

        Task<bool> DeleteTerminalTransactionScanLogAsync(int scanlogID);

        Task<bool> RemovePersonWithoutScanlogAsync(int terminalTransactionID, int personID);

        /// <summary>
        /// Status is a plain int here, not an enum.
        /// </summary>
        Task<int> GetTerminalTransactionStatusAsync(int transactionID);

        Task<CargoCreateResponse> CreateNewCargoAndGenerateBarcode(CargoCreateRequest cargoCreateRequest);

        Task<ICollection<PackagingUnit>> GetPackagingUnitsAsync(bool forceRefresh = false);

        Task<IEnumerable<TerminalStorageZone>> GetTerminalStorageZonesAsync(int terminalID);

        Task<SearchVehicleResponse> SearchTruckAsync(SearchTruckRequest request);

        /// <summary>
        /// The caller owns the stream and keeps it open until the returned task completes.
        /// </summary>
        Task<SearchVehicleResponse> DetectTruckFromPictureAsync(System.IO.Stream stream);

        /// <summary>
        /// Returns the ID of the generated order, which the PDF calls below take as orderID.
        /// </summary>
        Task<int> GenerateDeliveryShippingOrder(TerminalDepartureGenerateShippingOrderRequest request);

        Task<TerminalDepartureShippingOrderInfo> GetTerminalDepartureShippingOrderInfo(int orderID);

        /// <summary>
        /// Raw PDF bytes; the caller decides how to store or show them.
        /// </summary>
        Task<byte[]> GetShippingOrderPdfAsync(int orderID);

        Task<byte[]> GetShippingOrderDeliveryNotesPdfAsync(int orderID);

        #endregion FUNCIONES DE TMS

        #region FUNCIONES DE EXISTENCIAS DE ALMACEN

        /// <summary>
        /// Resolves a barcode to a cargo ID, which GetCargoDetailsByIDAsync then takes.
        /// </summary>
        Task<int> GetCargoByBarcodeAsync(string barcode);

        Task<Cargo> GetCargoDetailsByIDAsync(int ID);

        Task<IEnumerable<InventoryAuditInfo>> GetInventoryAuditsAsync(int terminalID);

        Task<InventoryAudit> GetInventoryAuditAsync(int ID);

        Task<InventoryAuditResponse> BeginInventoryAuditTerminalTransactionAsync(InventoryAuditRequest beginRequest);

        /// <summary>
        /// Reset uses the same request shape as begin.
        /// </summary>
        Task<InventoryAuditResponse> ResetInventoryAuditTerminalTransactionAsync(InventoryAuditRequest resetRequest);

        #endregion FUNCIONES DE EXISTENCIAS DE ALMACEN

        #region TERMINAL TRANSACTION - SCANLOG

        Task<TerminalTransactionScanLogEntryAttachmentCreateResponse> PostTerminalTransactionScanLogAttachment(TerminalTransactionScanLogEntryAttachment attachment);

        #endregion TERMINAL TRANSACTION - SCANLOG

        #region FUNCIONES DE CARGO

        /// <summary>
        /// PutUpdateCargo sends a full cargo, while PostUpdateCargo sends only an update request.
        /// </summary>
        Task<bool> PutUpdateCargo(Cargo cargo);

        Task<DocumentCreateResponse> PostCreateCargoDocument(CargoDocumentCreateRequest request);

        /// <summary>
        /// Actualiza la información de un cargo.
        /// </summary>
        /// <param name="request">Datos nuevos del cargo</param>
        Task<bool> PostUpdateCargo(CargoUpdateRequest request);
        #endregion FUNCIONES DE CARGO

        #region FUNCIONES DE TERMINAL TRANSACTION

        /// <summary>
        /// Actualiza la zona de almacenamiento de un scanlog.
        /// </summary>
        /// <param name="ScanlogID">ID del scanlog</param>
        /// <param name="StorageZoneID">ID de la zona de almacenamiento</param>
        Task<TerminalTransaction> PatchTerminalTransactionScanLogStorageZone(int ScanlogID, int StorageZoneID);

        #endregion FUNCIONES DE TERMINAL TRANSACTION      

        #region FUNCIONES DE TERMINAL LOADING BAY

        /// <summary>
        /// Obtiene todos los cargaderos de una terminal.
        /// </summary>
        /// <param name="terminalID">ID de la terminal</param>
        /// <returns>Enumerable de bahias</returns>
        Task<IEnumerable<TerminalLoadingBay>> GetTerminalLoadingBaysAsync(int terminalID);

        /// <summary>
        /// Obtiene todos los booking de uan teriminal dadas las opciones de búsqueda.
        /// </summary>
        /// <param name="terminalID">ID de la terminal</param>
        /// <param name="terminalLoadingBayID">Id del cargadero/bahía</param>
        /// <param name="dtStart">Fecha y hora de inicio de búsqueda</param>
        /// <param name="dtEnd">Fecha y hora de fin de búsqueda</param>
        /// <returns>Enumerable</returns>
        Task<IEnumerable<TerminalBooking>> GetTerminalBookingsAsync(int terminalID, [Optional] int? terminalLoadingBayID, [Optional]DateTime dtStart, [Optional]DateTime dtEnd);

        /// <summary>
        /// Obtiene los shipping orders asignados a un booking.
        /// </summary>
        /// <param name="bookingID">ID del booking</param>
        /// <returns><see cref="ShippingOrderInfo"/></returns>
        Task<IEnumerable<ShippingOrderInfo>> GetTerminalBookingShippingOrdersAsync(int bookingID);

        /// <summary>
        /// Registra la llegada de un camión a su booking.
        /// </summary>
        /// <param name="ddtmReference">Fecha y hora del evento</param>
        Task<bool> PatchBookingVehicleArrival(int bookingID, DateTime ddtmReference);

        /// <summary>
        /// Registra la salida de un camión de su booking.
        /// </summary>
        /// <param name="ddtmReference">Fecha y hora del evento</param>
        Task<bool> PatchBookingVehicleDeparture(int bookingID, DateTime ddtmReference);

        #endregion FUNCIONES DE TERMINAL LOADING BAY

        #region FUNCIONES DE SHIPPING ORDERS

        /// <summary>
        /// transactionID defaults to 0 when no transaction is given.
        /// </summary>
        Task<TerminalShippingOrder> GetTerminalShippingOrder(int ID, int transactionID = 0);

        #endregion FUNCIONES DE SHIPPING ORDERS

    }
}
