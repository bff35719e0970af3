using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Terminal.Services
{
    /// <summary>
    /// The in-memory data store: it keeps the back end's rules over the sample data of
    /// MockDataStore.json. The app uses it with App.UseMockDataStore; the back-end stand-in hands
    /// each request to one over its shared MockData, with CurrentUser set from the session key.
    /// Where the back end would refuse, a member answers what its caller checks (null, false, 0,
    /// an ID of 0, a status or an ErrorMessage/ResponseMessage); it throws, with the text to
    /// show, only where the callers catch.
    /// </summary>
    public partial class MockDataStore : LocalDataStore, IDataStore
    {
        private const int NoStorageZoneID = 1;
        private const string NoStorageZoneName = "(none)";

        private readonly MockData m_Data;


        /// <summary>
        /// Works over its own fresh copy of the sample data.
        /// </summary>
        public MockDataStore() : this(MockData.Load())
        {
        }

        /// <summary>
        /// Works over a data set shared with other stores.
        /// </summary>
        public MockDataStore(MockData data)
        {
            m_Data = data;
        }

        /// <summary>
        /// The user of the last successful Authenticate; the rules that depend on the caller
        /// (responsible person, persons of a transaction) use it.
        /// </summary>
        public User CurrentUser { get; set; }

        #region MACROFUNCIONES

        /// <summary>
        /// There is no client to build.
        /// </summary>
        public void BuildApiClient()
        {
        }

        #endregion MACROFUNCIONES

        /// <summary>
        /// Answers a copy of the user with a new session key as Token, or null for an unknown user
        /// or a wrong password (the login page shows "Invalid Credentials").
        /// </summary>
        public Task<User> Authenticate(string username, string password)
        {
            User user = m_Data.Users.FirstOrDefault(x => string.Equals(x.Username, username?.Trim(), StringComparison.OrdinalIgnoreCase) && x.Password == password);
            if (user == null)
            {
                return Task.FromResult<User>(null);
            }

            User answer = Clone<User>(user);
            answer.Token = Guid.NewGuid().ToString("N");
            m_Data.Sessions[answer.Token] = user.Id;
            CurrentUser = answer;
            return Task.FromResult(answer);
        }

        #region FUNCIONES DE MIS CAMIONES, TERMINALS

        public Task<DateTime> GetServerTimeAsync()
        {
            return Task.FromResult(DateTime.Now);
        }

        /// <summary>
        /// The sample terminals have no coordinates, so every terminal of the given status is
        /// within reach.
        /// </summary>
        public Task<IEnumerable<Shipper.Globals.Models.Terminal>> GetTerminalsAsync(double latitude, double longitude, decimal radiusInMeters = 1000, TerminalStatus terminalStatus = TerminalStatus.Publico)
        {
            return Task.FromResult<IEnumerable<Shipper.Globals.Models.Terminal>>(m_Data.Terminals.Where(x => x.TerminalStatus == terminalStatus).Select(x => Clone<Shipper.Globals.Models.Terminal>(x)).ToList());
        }

        /// <summary>
        /// The terminals of the caller's company, with their zones and bays; nothing is cached.
        /// </summary>
        public Task<ICollection<TerminalDetails>> GetMyTerminalsAsync(bool forceRefresh = false)
        {
            User user = RequireUser();
            return Task.FromResult<ICollection<TerminalDetails>>(m_Data.Terminals.Where(x => x.CompanyID == user.CompanyID).Select(x => Clone<TerminalDetails>(x)).ToList());
        }

        /// <summary>
        /// Null for an unknown terminal.
        /// </summary>
        public Task<Shipper.Globals.Models.Terminal> GetCustomerTerminalAsync(int id)
        {
            return Task.FromResult(Clone<Shipper.Globals.Models.Terminal>(FindTerminal(id)));
        }

        /// <summary>
        /// Keeps the track log and answers its new ID.
        /// </summary>
        public Task<TrackLogCreateResult> CreateTrackLogAsync(TrackLogCreateRequest trackLogCreateRequest)
        {
            if (trackLogCreateRequest == null)
            {
                return Task.FromResult(new TrackLogCreateResult { ErrorMessage = "Empty track log" });
            }

            m_Data.TrackLogs.Add(Clone<TrackLogCreateRequest>(trackLogCreateRequest));
            return Task.FromResult(new TrackLogCreateResult { TrackLogEntryID = m_Data.NewID(), ErrorMessage = string.Empty });
        }

        #endregion FUNCIONES DE MIS CAMIONES, TERMINALS

        #region FUNCIONES DE TMS

        /// <summary>
        /// Orders of the terminal still to be received whose loading-to-delivery period touches
        /// the window. Throws when dtStart is after dtEnd.
        /// </summary>
        public Task<IEnumerable<TerminalEntryShippingOrderInfo>> GetShippingOrderArrivingAsync(int terminalID, DateTime dtStart, DateTime dtEnd)
        {
            List<TerminalEntryShippingOrderInfo> orders = FindOrdersInWindow(terminalID, dtStart, dtEnd, ShippingOrderCategory.TerminalEntry).Select(order => new TerminalEntryShippingOrderInfo
            {
                Id = order.ID,
                Company = order.Company,
                Vehicle = order.Truck,
                Trailer = order.Trailer,
                Status = order.ShippingOrderStatus.ToString(),
                ShippingOrderStatus = order.ShippingOrderStatus,
                ActiveShipmentsCount = order.ShippingOrderShipments.Count,
                Reference = order.Reference,
                OpenTerminalTransactionID = FindOpenTransactionOfOrder(order.ID)?.ID ?? 0
            }).ToList();
            return Task.FromResult<IEnumerable<TerminalEntryShippingOrderInfo>>(orders);
        }

        /// <summary>
        /// As GetShippingOrderArrivingAsync, followed by the open departures that have no order yet
        /// (the "generate departure order" mode), as rows with Id 0. Throws when dtStart is after
        /// dtEnd.
        /// </summary>
        public Task<IEnumerable<TerminalDepartureShippingOrderInfo>> GetShippingOrderDepartingAsync(int terminalID, DateTime dtStart, DateTime dtEnd)
        {
            List<TerminalDepartureShippingOrderInfo> orders = FindOrdersInWindow(terminalID, dtStart, dtEnd, ShippingOrderCategory.TerminalDeparture).Select(ToDepartureInfo).ToList();
            foreach (MockTransaction transaction in m_Data.Transactions.Where(x => x.TerminalID == terminalID && x.ShippingOrderID == 0
                && x.TerminalTransactionCategory == TerminalTransactionCategory.TerminalDeparture && x.TerminalTransactionStatus == TerminalTransactionStatus.Open))
            {
                orders.Add(new TerminalDepartureShippingOrderInfo
                {
                    Id = 0,
                    Company = transaction.ResponsiblePersonName,
                    Status = ShippingOrderStatus.New.ToString(),
                    ShippingOrderStatus = ShippingOrderStatus.New,
                    ActiveShipmentsCount = transaction.ScanLog.Count,
                    Reference = string.Format("New departure, transaction {0}", transaction.ID),
                    OpenTerminalTransactionID = transaction.ID
                });
            }
            return Task.FromResult<IEnumerable<TerminalDepartureShippingOrderInfo>>(orders);
        }

        /// <summary>
        /// For an order that already has an open transaction, answers that transaction and adds
        /// the caller to its persons. Otherwise opens a new transaction with
        /// the caller (or the given ResponsiblePersonID, when that is a user) as responsible
        /// person. Null for an unknown or inactive terminal, order or booking, a closed order and
        /// a category that is not an entry, departure or zone transfer.
        /// </summary>
        public Task<TerminalTransaction> CreateTerminalTransactionAsync(TerminalTransactionCreateRequest terminalTransactionNew)
        {
            User user = RequireUser();
            TerminalTransactionCreateRequest request = terminalTransactionNew;
            TerminalDetails terminal = FindTerminal(request?.TerminalID ?? 0);
            if (terminal == null || terminal.TerminalStatus != TerminalStatus.Active)
            {
                return Task.FromResult<TerminalTransaction>(null);
            }

            TerminalTransactionCategory category = request.TerminalTransactionCategory;
            if (category != TerminalTransactionCategory.TerminalEntry && category != TerminalTransactionCategory.TerminalDeparture && category != TerminalTransactionCategory.TerminalZoneTransfer)
            {
                return Task.FromResult<TerminalTransaction>(null);
            }

            MockShippingOrder order = null;
            if (request.ShippingOrderID > 0 && category != TerminalTransactionCategory.TerminalZoneTransfer)
            {
                order = FindOrder(request.ShippingOrderID);
                ShippingOrderCategory orderCategory = category == TerminalTransactionCategory.TerminalEntry ? ShippingOrderCategory.TerminalEntry : ShippingOrderCategory.TerminalDeparture;
                if (order == null || order.TerminalID != terminal.ID || order.ShippingOrderCategory != orderCategory)
                {
                    return Task.FromResult<TerminalTransaction>(null);
                }

                MockTransaction openTransaction = FindOpenTransactionOfOrder(order.ID);
                if (openTransaction != null)
                {
                    return Task.FromResult(JoinTransaction(openTransaction, user));
                }

                if (IsClosed(order))
                {
                    return Task.FromResult<TerminalTransaction>(null);
                }
            }

            TerminalBooking booking = null;
            if (request.ResourceAllocationID > 0)
            {
                booking = m_Data.Bookings.FirstOrDefault(x => x.ID == request.ResourceAllocationID);
                if (booking == null || booking.ResourceAllocationStatus == ResourceAllocationStatus.Canceled || booking.ResourceAllocationStatus == ResourceAllocationStatus.Completed)
                {
                    return Task.FromResult<TerminalTransaction>(null);
                }
            }

            User responsible = m_Data.Users.FirstOrDefault(x => x.Id == request.ResponsiblePersonID) ?? user;
            MockTransaction transaction = new MockTransaction
            {
                ID = m_Data.NewID(),
                TerminalID = terminal.ID,
                TerminalTransactionCategory = category,
                ResponsiblePersonID = responsible.Id,
                ResponsiblePersonName = responsible.FullName,
                Description = request.Description ?? string.Empty,
                ShippingOrderID = order?.ID ?? 0,
                ResourceAllocationID = booking?.ID ?? 0,
                TerminalTransactionStatus = TerminalTransactionStatus.Open,
                // Only a departure can generate its order; everything else commits the regular way.
                TerminalTransactionCommitMode = category == TerminalTransactionCategory.TerminalDeparture && request.TerminalTransactionCommitMode == TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder
                    ? TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder : TerminalTransactionCommitMode.Regular,
                VehicleID = order?.TruckID ?? 0,
                Vehicle = order?.Truck ?? string.Empty,
                TrailerVehicleID = order?.TrailerID ?? 0,
                TrailerVehicle = order?.Trailer ?? string.Empty,
                CreatedDateTime = DateTime.Now
            };
            transaction.PersonIDs.Add(responsible.Id);
            if (responsible.Id != user.Id)
            {
                transaction.PersonIDs.Add(user.Id);
            }
            UpdateCounters(transaction);
            m_Data.Transactions.Add(transaction);

            if (booking != null)
            {
                booking.ResourceAllocationStatus = ResourceAllocationStatus.InProgress;
            }

            return Task.FromResult(AnswerTransaction(transaction));
        }

        /// <summary>
        /// Null for an unknown transaction. A closed transaction answers with its status and the
        /// ResponseMessage "Invalid terminal transaction status". A refused barcode (empty, a zone
        /// label, scanned twice, a cargo that is not here) answers a scan log entry with ID 0 and
        /// the reason as ResponseMessage. A taken barcode that matches nothing of the order is
        /// counted in NotMatchedBarcodes and answered with a notice as ResponseMessage.
        /// </summary>
        public Task<TerminalTransactionProcessBarcodeResponse> PostTerminalTransactionProcessBarcodeAsync(TerminalTransactionProcessBarcodeRequest terminalTransactionProcessBarcodeRequest)
        {
            User user = RequireUser();
            MockTransaction transaction = FindTransaction(terminalTransactionProcessBarcodeRequest?.TerminalTransactionID ?? 0);
            if (transaction == null)
            {
                return Task.FromResult<TerminalTransactionProcessBarcodeResponse>(null);
            }

            string barcode = (terminalTransactionProcessBarcodeRequest.Barcode ?? string.Empty).Trim();
            if (transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                return RefuseBarcode(transaction, "Invalid terminal transaction status");
            }
            if (barcode.Length == 0)
            {
                return RefuseBarcode(transaction, "Empty barcode!");
            }
            if (barcode.StartsWith(TerminalStorageZone.ZoneIdentifierPrefix, StringComparison.Ordinal))
            {
                return RefuseBarcode(transaction, "Scanning zone identifier not supported in current context!");
            }
            if (transaction.ScanLog.Any(x => string.Equals(x.Barcode, barcode, StringComparison.OrdinalIgnoreCase)))
            {
                return RefuseBarcode(transaction, string.Format("Barcode {0} already scanned!", barcode));
            }

            TerminalTransactionScanLogEntry entry = new TerminalTransactionScanLogEntry
            {
                TerminalTransactionID = transaction.ID,
                dttmScan = DateTime.Now,
                Barcode = barcode,
                TerminalStorageZoneID = NoStorageZoneID,
                TerminalStorageZone = string.Empty
            };
            string message = string.Empty;
            Cargo cargo = FindCargoByBarcode(barcode);

            switch (transaction.TerminalTransactionCategory)
            {
                case TerminalTransactionCategory.TerminalEntry:
                case TerminalTransactionCategory.TerminalDeparture:
                    MockShippingOrder order = FindOrder(transaction.ShippingOrderID);
                    ShippingOrderShipment shipment = order?.ShippingOrderShipments.FirstOrDefault(s => s.ShipmentPackages.Any(p => string.Equals(p.Tag, barcode, StringComparison.OrdinalIgnoreCase)));
                    bool isDeparture = transaction.TerminalTransactionCategory == TerminalTransactionCategory.TerminalDeparture;
                    if (shipment == null && isDeparture && (cargo == null || !IsInTerminal(cargo, transaction.TerminalID)))
                    {
                        if (order == null)
                        {
                            // A new departure takes only cargo that is here.
                            return RefuseBarcode(transaction, cargo == null ? string.Format("No cargo matched barcode {0}!", barcode) : string.Format("Cargo {0} is not in this terminal!", barcode));
                        }
                        cargo = null;
                    }
                    if (shipment != null)
                    {
                        entry.ShipmentID = shipment.ShipmentID;
                        entry.ShipmentPackageID = shipment.ShipmentPackages.First(p => string.Equals(p.Tag, barcode, StringComparison.OrdinalIgnoreCase)).ID;
                    }
                    else if (order != null)
                    {
                        message = string.Format("Barcode {0} is not part of shipping order {1}!", barcode, order.ID);
                    }
                    entry.CargoID = cargo?.ID ?? 0;
                    if (!isDeparture)
                    {
                        // The target zone of a received parcel; changed with
                        // PatchTerminalTransactionScanLogStorageZone.
                        entry.TerminalStorageZone = NoStorageZoneName;
                    }
                    break;

                case TerminalTransactionCategory.TerminalZoneTransfer:
                    if (cargo == null)
                    {
                        return RefuseBarcode(transaction, string.Format("No cargo matched barcode {0}!", barcode));
                    }
                    if (!IsInTerminal(cargo, transaction.TerminalID))
                    {
                        return RefuseBarcode(transaction, string.Format("Cargo {0} is not in this terminal!", barcode));
                    }
                    entry.CargoID = cargo.ID;
                    entry.TerminalStorageZoneID = cargo.TerminalStorageZoneID;
                    entry.TerminalStorageZone = GetZoneName(cargo.TerminalID, cargo.TerminalStorageZoneID);
                    break;

                case TerminalTransactionCategory.InventoryAudit:
                    int zoneID = GetAuditZoneID(transaction);
                    if (cargo == null)
                    {
                        message = string.Format("Barcode {0} not matched to any cargo!", barcode);
                    }
                    else
                    {
                        entry.CargoID = cargo.ID;
                        if (!IsInTerminal(cargo, transaction.TerminalID) || cargo.TerminalStorageZoneID != zoneID)
                        {
                            message = string.Format("Cargo {0} is registered in {1}, zone {2}!", barcode, GetTerminalName(cargo.TerminalID), GetZoneName(cargo.TerminalID, cargo.TerminalStorageZoneID));
                        }
                    }
                    entry.TerminalStorageZoneID = zoneID;
                    entry.TerminalStorageZone = GetZoneName(transaction.TerminalID, zoneID);
                    break;

                default:
                    return RefuseBarcode(transaction, "Invalid terminal transaction category");
            }

            entry.ID = m_Data.NewID();
            transaction.ScanLog.Add(entry);
            if (!transaction.PersonIDs.Contains(user.Id))
            {
                transaction.PersonIDs.Add(user.Id);
            }
            UpdateCounters(transaction);

            return Task.FromResult(new TerminalTransactionProcessBarcodeResponse
            {
                TerminalTransaction = AnswerTransaction(transaction),
                TerminalTransactionScanLogEntry = Clone<TerminalTransactionScanLogEntry>(entry),
                ResponseMessage = message
            });
        }

        /// <summary>
        /// Null for an unknown transaction.
        /// </summary>
        public Task<TerminalTransaction> GetTerminalTransactionAsync(int transactionID)
        {
            return Task.FromResult(AnswerTransaction(FindTransaction(transactionID)));
        }

        /// <summary>
        /// Refusals answer IsCommitted false with the ErrorMessage to show: "Invalid terminal
        /// transaction status" for a transaction that is not open, the responsible-person text, an
        /// unknown zone, a zone transfer without scans or zone, a new departure without cargo.
        /// Entry: the scanned parcels become (or stay) cargo checked in at their target zone; zone
        /// (none) takes the given destination zone. Departure: the scanned cargo is checked out; in
        /// the generate mode without an order, a departure order is made of it, whose ID is
        /// answered as ShippingOrderID. Zone transfer: the cargo moves to the destination zone.
        /// Inventory audit: scanned cargo is placed in the zone, registered cargo not found is
        /// lost.
        /// </summary>
        public Task<TerminalTransactionCommitResponse> CommitTerminalTransaction(TerminalTransactionCommitRequest terminalTransactionCommitRequest)
        {
            User user = RequireUser();
            TerminalTransactionCommitRequest request = terminalTransactionCommitRequest;
            TerminalTransactionCommitResponse response = new TerminalTransactionCommitResponse { TerminalTransactionID = request?.TerminalTransactionID ?? 0 };
            MockTransaction transaction = FindTransaction(response.TerminalTransactionID);
            if (transaction == null)
            {
                response.ErrorMessage = "Unknown terminal transaction";
                return Task.FromResult(response);
            }
            if (transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                response.ErrorMessage = "Invalid terminal transaction status";
                return Task.FromResult(response);
            }
            if (transaction.ResponsiblePersonID != user.Id)
            {
                response.ErrorMessage = "Only the responsible person, \n" + transaction.ResponsiblePersonName + ", can commit the transaction";
                return Task.FromResult(response);
            }

            int zoneID = request.CargoTransferDestinationTerminalStorageZoneID;
            if (zoneID > 0 && !IsTerminalZone(transaction.TerminalID, zoneID))
            {
                response.ErrorMessage = "Unknown storage zone";
                return Task.FromResult(response);
            }

            List<Cargo> scannedCargos = transaction.ScanLog.Select(x => FindCargo(x.CargoID)).Where(x => x != null).ToList();
            bool isGeneratingOrder = transaction.TerminalTransactionCategory == TerminalTransactionCategory.TerminalDeparture
                && transaction.TerminalTransactionCommitMode == TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder && transaction.ShippingOrderID == 0;
            if (transaction.TerminalTransactionCategory == TerminalTransactionCategory.TerminalZoneTransfer && (zoneID <= 0 || scannedCargos.Count == 0))
            {
                response.ErrorMessage = zoneID <= 0 ? "Choose the destination storage zone" : "No cargo scanned";
                return Task.FromResult(response);
            }
            if (isGeneratingOrder && scannedCargos.Count == 0)
            {
                response.ErrorMessage = "No cargo scanned for the departure shipping order";
                return Task.FromResult(response);
            }

            transaction.TerminalTransactionStatus = TerminalTransactionStatus.Completed;
            switch (transaction.TerminalTransactionCategory)
            {
                case TerminalTransactionCategory.TerminalEntry:
                    foreach (TerminalTransactionScanLogEntry entry in transaction.ScanLog)
                    {
                        if (zoneID > 0 && entry.TerminalStorageZoneID <= NoStorageZoneID)
                        {
                            entry.TerminalStorageZoneID = zoneID;
                            entry.TerminalStorageZone = GetZoneName(transaction.TerminalID, zoneID);
                        }
                        Cargo cargo = FindCargo(entry.CargoID) ?? CreateCargoFromScan(transaction, entry);
                        entry.CargoID = cargo.ID;
                        PlaceCargo(cargo, transaction, entry.TerminalStorageZoneID, CargoStatus.CheckedIn);
                    }
                    break;

                case TerminalTransactionCategory.TerminalDeparture:
                    if (isGeneratingOrder)
                    {
                        transaction.ShippingOrderID = CreateDepartureOrder(transaction, scannedCargos).ID;
                    }
                    foreach (Cargo cargo in scannedCargos)
                    {
                        PlaceCargo(cargo, transaction, cargo.TerminalStorageZoneID, CargoStatus.CheckedOut);
                    }
                    break;

                case TerminalTransactionCategory.TerminalZoneTransfer:
                    foreach (Cargo cargo in scannedCargos)
                    {
                        PlaceCargo(cargo, transaction, zoneID, cargo.CargoStatus);
                    }
                    break;

                case TerminalTransactionCategory.InventoryAudit:
                    int auditZoneID = GetAuditZoneID(transaction);
                    List<Cargo> registeredCargos = m_Data.Cargos.Where(x => IsInTerminal(x, transaction.TerminalID) && x.TerminalStorageZoneID == auditZoneID).ToList();
                    foreach (Cargo cargo in scannedCargos)
                    {
                        cargo.TerminalID = transaction.TerminalID;
                        PlaceCargo(cargo, transaction, auditZoneID, CargoStatus.CheckedIn);
                    }
                    foreach (Cargo cargo in registeredCargos.Where(x => !scannedCargos.Contains(x)))
                    {
                        PlaceCargo(cargo, transaction, auditZoneID, CargoStatus.Lost);
                    }
                    break;
            }

            MockShippingOrder order = FindOrder(transaction.ShippingOrderID);
            if (order != null && transaction.TerminalTransactionCategory != TerminalTransactionCategory.InventoryAudit)
            {
                order.ShippingOrderStatus = ShippingOrderStatus.Completed;
                order.Status = order.ShippingOrderStatus.ToString();
            }
            // A booking is done once none of its orders and transactions is open any more.
            TerminalBooking booking = m_Data.Bookings.FirstOrDefault(x => x.ID == transaction.ResourceAllocationID);
            if (booking != null && m_Data.ShippingOrders.Where(x => x.BookingID == booking.ID).All(IsClosed)
                && !m_Data.Transactions.Any(x => x.ResourceAllocationID == booking.ID && x.TerminalTransactionStatus == TerminalTransactionStatus.Open))
            {
                booking.ResourceAllocationStatus = ResourceAllocationStatus.Completed;
            }

            response.IsCommitted = true;
            response.ShippingOrderID = transaction.ShippingOrderID;
            return Task.FromResult(response);
        }

        /// <summary>
        /// Only the responsible person drops an open transaction; an inventory audit is reset
        /// instead. False otherwise.
        /// </summary>
        public Task<bool> DeleteTerminalTransactionAsync(int transactionID)
        {
            User user = RequireUser();
            MockTransaction transaction = FindTransaction(transactionID);
            if (transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open
                || transaction.TerminalTransactionCategory == TerminalTransactionCategory.InventoryAudit || transaction.ResponsiblePersonID != user.Id)
            {
                return Task.FromResult(false);
            }

            RemoveAttachments(transaction.ScanLog);
            m_Data.Transactions.Remove(transaction);

            TerminalBooking booking = m_Data.Bookings.FirstOrDefault(x => x.ID == transaction.ResourceAllocationID);
            if (booking != null)
            {
                booking.ResourceAllocationStatus = booking.VehicleArrivedDateAndTimeUTC.HasValue ? ResourceAllocationStatus.VehicleArrived : ResourceAllocationStatus.Acknowledged;
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// False for an unknown scan or one of a closed transaction.
        /// </summary>
        public Task<bool> DeleteTerminalTransactionScanLogAsync(int scanlogID)
        {
            MockTransaction transaction = FindTransactionOfScanLog(scanlogID, out TerminalTransactionScanLogEntry entry);
            if (transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                return Task.FromResult(false);
            }

            transaction.ScanLog.Remove(entry);
            RemoveAttachments(new[] { entry });
            UpdateCounters(transaction);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Takes a person other than the responsible one off an open transaction; the scans stay.
        /// False when the person is not on it.
        /// </summary>
        public Task<bool> RemovePersonWithoutScanlogAsync(int terminalTransactionID, int personID)
        {
            MockTransaction transaction = FindTransaction(terminalTransactionID);
            if (transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open || transaction.ResponsiblePersonID == personID)
            {
                return Task.FromResult(false);
            }
            return Task.FromResult(transaction.PersonIDs.Remove(personID));
        }

        /// <summary>
        /// 0 (Unknown) for an unknown transaction.
        /// </summary>
        public Task<int> GetTerminalTransactionStatusAsync(int transactionID)
        {
            return Task.FromResult((int)(FindTransaction(transactionID)?.TerminalTransactionStatus ?? TerminalTransactionStatus.Unknown));
        }

        /// <summary>
        /// The new cargo gets its barcode (Tag) and, when asked, the label PDF. An unknown or
        /// inactive terminal, an unknown packaging unit or no packages answer a Cargo with ID 0.
        /// </summary>
        public Task<CargoCreateResponse> CreateNewCargoAndGenerateBarcode(CargoCreateRequest cargoCreateRequest)
        {
            CargoCreateResponse response = new CargoCreateResponse();
            Cargo newCargo = cargoCreateRequest?.NewCargo;
            TerminalDetails terminal = FindTerminal(newCargo?.TerminalID ?? 0);
            PackagingUnit packagingUnit = m_Data.PackagingUnits.FirstOrDefault(x => x.Id == (newCargo?.PackagingUnitID ?? 0));
            if (terminal == null || terminal.TerminalStatus != TerminalStatus.Active || packagingUnit == null || newCargo.NrOfPackages < 1)
            {
                return Task.FromResult(response);
            }

            Cargo cargo = Clone<Cargo>(newCargo);
            cargo.ID = m_Data.NewID();
            if (string.IsNullOrWhiteSpace(cargo.Tag))
            {
                cargo.Tag = GetCargoBarcode(cargo.ID);
            }
            cargo.CreatedDateTime = DateTime.Now;
            cargo.CreatedDateTimeUTC = DateTime.UtcNow;
            cargo.PackagingUnit = packagingUnit.Name;
            if (!IsTerminalZone(terminal.ID, cargo.TerminalStorageZoneID))
            {
                cargo.TerminalStorageZoneID = NoStorageZoneID;
            }
            if (cargo.CargoStatus == CargoStatus.Unknown)
            {
                cargo.CargoStatus = CargoStatus.New;
            }
            cargo.TerminalTransactions.Clear();
            MockTransaction transaction = FindTransaction(cargo.CreatedInTerminalTransactionID);
            if (transaction != null)
            {
                AddCargoHistory(cargo, transaction);
            }
            DescribeCargo(cargo);
            m_Data.Cargos.Add(cargo);

            response.Cargo = Clone<Cargo>(cargo);
            if (cargoCreateRequest.ReturnCargoLabelPDF)
            {
                response.CargoLabelPDF = BuildCargoLabelPdf(cargo);
            }
            return Task.FromResult(response);
        }

        public Task<ICollection<PackagingUnit>> GetPackagingUnitsAsync(bool forceRefresh = false)
        {
            return Task.FromResult<ICollection<PackagingUnit>>(m_Data.PackagingUnits.Select(x => Clone<PackagingUnit>(x)).ToList());
        }

        /// <summary>
        /// Empty for an unknown terminal.
        /// </summary>
        public Task<IEnumerable<TerminalStorageZone>> GetTerminalStorageZonesAsync(int terminalID)
        {
            return Task.FromResult<IEnumerable<TerminalStorageZone>>((FindTerminal(terminalID)?.TerminalStorageZones ?? new List<TerminalStorageZone>()).Select(x => Clone<TerminalStorageZone>(x)).ToList());
        }

        /// <summary>
        /// Finds the truck whose plate the text names (typed, or read from a photo with other
        /// text around it; spaces and dashes do not count). No match answers ID 0.
        /// </summary>
        public Task<SearchVehicleResponse> SearchTruckAsync(SearchTruckRequest request)
        {
            string text = GetPlateText(request?.Name);
            MockTruck truck = null;
            if (text.Length >= 3)
            {
                truck = m_Data.Trucks.FirstOrDefault(x => GetPlateText(x.Name) == text)
                    ?? m_Data.Trucks.FirstOrDefault(x => text.Contains(GetPlateText(x.Name)))
                    ?? m_Data.Trucks.FirstOrDefault(x => GetPlateText(x.Name).Contains(text));
            }
            if (truck == null)
            {
                return Task.FromResult(new SearchVehicleResponse());
            }

            SearchVehicleResponse response = new SearchVehicleResponse
            {
                ID = truck.ID,
                Name = truck.Name,
                CompanyID = truck.CompanyID,
                CompanyName = truck.CompanyName
            };
            foreach (MockPerson driver in truck.DriverPersonIDs.Select(id => m_Data.Persons.FirstOrDefault(x => x.ID == id)).Where(x => x != null))
            {
                response.ActiveDrivers.Add(new Person { ID = driver.ID, FirstName = driver.FirstName, LastName = driver.LastName });
            }
            return Task.FromResult(response);
        }

        /// <summary>
        /// The sample store reads no pictures: it answers no truck (ID 0).
        /// </summary>
        public Task<SearchVehicleResponse> DetectTruckFromPictureAsync(System.IO.Stream stream)
        {
            return Task.FromResult(new SearchVehicleResponse());
        }

        /// <summary>
        /// Makes the hauler's delivery order from a departure order: the truck's company, the truck,
        /// the driver (optional, but then one of the truck's drivers) and the departure's
        /// shipments. Answers its ID, or 0 for an unknown departure order, truck or driver.
        /// </summary>
        public Task<int> GenerateDeliveryShippingOrder(TerminalDepartureGenerateShippingOrderRequest request)
        {
            User user = RequireUser();
            MockShippingOrder departure = FindOrder(request?.TerminalDepartureShippingOrderID ?? 0);
            MockTruck truck = m_Data.Trucks.FirstOrDefault(x => x.ID == (request?.TruckVehicleID ?? 0));
            MockPerson driver = m_Data.Persons.FirstOrDefault(x => x.ID == (request?.DriverPersonID ?? 0));
            if (departure == null || departure.ShippingOrderCategory != ShippingOrderCategory.TerminalDeparture || truck == null
                || (request.DriverPersonID > 0 && (driver == null || !truck.DriverPersonIDs.Contains(driver.ID))))
            {
                return Task.FromResult(0);
            }

            MockShippingOrder delivery = new MockShippingOrder
            {
                ID = m_Data.NewID(),
                TerminalID = departure.TerminalID,
                CreationDateAndTime = DateTime.Now,
                ShippingOrderStatus = ShippingOrderStatus.New,
                Status = ShippingOrderStatus.New.ToString(),
                ShippingOrderCategory = ShippingOrderCategory.Delivery,
                Category = ShippingOrderCategory.Delivery.ToString(),
                FirstLoadingDate = DateTime.Now,
                LastDeliveryDate = DateTime.Now.AddDays(1),
                CompanyID = truck.CompanyID,
                Company = truck.CompanyName,
                TruckID = truck.ID,
                Truck = truck.Name,
                TrailerID = departure.TrailerID,
                Trailer = departure.Trailer,
                ResponsiblePersonID = user.Id,
                ResponsiblePersonFullName = user.FullName,
                Instructions = string.Format("Delivery of departure shipping order {0}", departure.ID),
                DepartureShippingOrderID = departure.ID
            };
            delivery.Reference = string.Format("DEL-{0}", delivery.ID);
            if (driver != null)
            {
                delivery.DriverPersonID = driver.ID;
                delivery.DriverPersonFullName = driver.FullName;
                delivery.DriverPersonEMail = driver.EMail;
                delivery.DriverPersonMobile = driver.Mobile;
            }
            foreach (ShippingOrderShipment shipment in departure.ShippingOrderShipments)
            {
                ShippingOrderShipment copy = Clone<ShippingOrderShipment>(shipment);
                copy.ID = m_Data.NewID();
                copy.ShippingOrderID = delivery.ID;
                delivery.ShippingOrderShipments.Add(copy);
            }
            m_Data.ShippingOrders.Add(delivery);

            departure.TruckID = delivery.TruckID;
            departure.Truck = delivery.Truck;
            departure.DriverPersonID = delivery.DriverPersonID;
            departure.DriverPersonFullName = delivery.DriverPersonFullName;
            return Task.FromResult(delivery.ID);
        }

        /// <summary>
        /// Any shipping order (departure or generated delivery) by ID; null when unknown.
        /// </summary>
        public Task<TerminalDepartureShippingOrderInfo> GetTerminalDepartureShippingOrderInfo(int orderID)
        {
            MockShippingOrder order = FindOrder(orderID);
            return Task.FromResult(order == null ? null : ToDepartureInfo(order));
        }

        /// <summary>
        /// Throws for an unknown order.
        /// </summary>
        public Task<byte[]> GetShippingOrderPdfAsync(int orderID)
        {
            return Task.FromResult(BuildShippingOrderPdf(FindOrder(orderID) ?? throw new Exception(string.Format("Shipping order {0} not found!", orderID))));
        }

        /// <summary>
        /// One note per shipment. Throws for an unknown order.
        /// </summary>
        public Task<byte[]> GetShippingOrderDeliveryNotesPdfAsync(int orderID)
        {
            return Task.FromResult(BuildDeliveryNotesPdf(FindOrder(orderID) ?? throw new Exception(string.Format("Shipping order {0} not found!", orderID))));
        }

        #endregion FUNCIONES DE TMS

        #region FUNCIONES DE EXISTENCIAS DE ALMACEN

        /// <summary>
        /// The cargo whose Tag is the barcode (one still in a terminal first); 0 when there is
        /// none.
        /// </summary>
        public Task<int> GetCargoByBarcodeAsync(string barcode)
        {
            return Task.FromResult(FindCargoByBarcode((barcode ?? string.Empty).Trim())?.ID ?? 0);
        }

        /// <summary>
        /// The cargo with its terminal and zone names and its transactions; null when unknown.
        /// </summary>
        public Task<Cargo> GetCargoDetailsByIDAsync(int ID)
        {
            Cargo cargo = FindCargo(ID);
            if (cargo == null)
            {
                return Task.FromResult<Cargo>(null);
            }

            DescribeCargo(cargo);
            return Task.FromResult(Clone<Cargo>(cargo));
        }

        /// <summary>
        /// The audits of the terminal that are not canceled.
        /// </summary>
        public Task<IEnumerable<InventoryAuditInfo>> GetInventoryAuditsAsync(int terminalID)
        {
            List<InventoryAuditInfo> audits = m_Data.InventoryAudits.Where(x => x.TerminalID == terminalID && x.InventoryAuditStatus != InventoryAuditStatus.Canceled).Select(audit =>
            {
                DescribeAudit(audit);
                return new InventoryAuditInfo
                {
                    ID = audit.ID,
                    Description = audit.Description,
                    StartDate = audit.StartDate,
                    Status = audit.Status,
                    InventoryAuditStatus = audit.InventoryAuditStatus
                };
            }).ToList();
            return Task.FromResult<IEnumerable<InventoryAuditInfo>>(audits);
        }

        /// <summary>
        /// The audit with the status of each zone's transaction; it is Completed once every zone
        /// is. Null when unknown.
        /// </summary>
        public Task<InventoryAudit> GetInventoryAuditAsync(int ID)
        {
            InventoryAudit audit = m_Data.InventoryAudits.FirstOrDefault(x => x.ID == ID);
            if (audit == null)
            {
                return Task.FromResult<InventoryAudit>(null);
            }

            DescribeAudit(audit);
            return Task.FromResult(Clone<InventoryAudit>(audit));
        }

        /// <summary>
        /// Opens a zone's draft transaction with the given (or calling) person as responsible; an
        /// open one is joined by the caller. Refusals answer the transaction as it is (a completed
        /// one, or an empty one with status Unknown) with the reason as ResponseMessage.
        /// </summary>
        public Task<InventoryAuditResponse> BeginInventoryAuditTerminalTransactionAsync(InventoryAuditRequest beginRequest)
        {
            User user = RequireUser();
            InventoryAuditResponse response = new InventoryAuditResponse();
            MockTransaction transaction = FindTransaction(beginRequest?.TerminalTransactionID ?? 0);
            if (transaction == null || transaction.TerminalTransactionCategory != TerminalTransactionCategory.InventoryAudit)
            {
                response.ResponseMessage = "Unknown inventory audit transaction";
                return Task.FromResult(response);
            }

            if (transaction.TerminalTransactionStatus == TerminalTransactionStatus.Draft)
            {
                User responsible = m_Data.Users.FirstOrDefault(x => x.Id == beginRequest.ResponsiblePersonID) ?? user;
                transaction.TerminalTransactionStatus = TerminalTransactionStatus.Open;
                transaction.ResponsiblePersonID = responsible.Id;
                transaction.ResponsiblePersonName = responsible.FullName;
                transaction.PersonIDs.Clear();
                transaction.PersonIDs.Add(responsible.Id);
                transaction.CreatedDateTime = DateTime.Now;
            }
            else if (transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                response.TerminalTransaction = AnswerTransaction(transaction);
                response.ResponseMessage = "Inventory audit on this zone is already completed!";
                return Task.FromResult(response);
            }

            if (!transaction.PersonIDs.Contains(user.Id))
            {
                transaction.PersonIDs.Add(user.Id);
            }
            UpdateCounters(transaction);
            response.TerminalTransaction = AnswerTransaction(transaction);
            return Task.FromResult(response);
        }

        /// <summary>
        /// The responsible person puts an open zone transaction back to Draft (999), dropping its
        /// scans and persons. Refusals answer the transaction unchanged with the reason as
        /// ResponseMessage.
        /// </summary>
        public Task<InventoryAuditResponse> ResetInventoryAuditTerminalTransactionAsync(InventoryAuditRequest resetRequest)
        {
            InventoryAuditResponse response = new InventoryAuditResponse();
            MockTransaction transaction = FindTransaction(resetRequest?.TerminalTransactionID ?? 0);
            if (transaction == null || transaction.TerminalTransactionCategory != TerminalTransactionCategory.InventoryAudit)
            {
                response.ResponseMessage = "Unknown inventory audit transaction";
                return Task.FromResult(response);
            }

            if (transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                response.ResponseMessage = "Invalid terminal transaction status";
            }
            else if (transaction.ResponsiblePersonID != resetRequest.ResponsiblePersonID)
            {
                response.ResponseMessage = "Only the responsible person, \n" + transaction.ResponsiblePersonName + ", can drop this transaction";
            }
            else
            {
                RemoveAttachments(transaction.ScanLog);
                transaction.ScanLog.Clear();
                transaction.PersonIDs.Clear();
                transaction.ResponsiblePersonID = 0;
                transaction.ResponsiblePersonName = string.Empty;
                transaction.TerminalTransactionStatus = TerminalTransactionStatus.Draft;
                UpdateCounters(transaction);
            }
            response.TerminalTransaction = AnswerTransaction(transaction);
            return Task.FromResult(response);
        }

        #endregion FUNCIONES DE EXISTENCIAS DE ALMACEN

        #region TERMINAL TRANSACTION - SCANLOG

        /// <summary>
        /// Keeps the picture with the scan and counts it in AttachmentCount; an unknown scan or no
        /// content answers ID 0.
        /// </summary>
        public Task<TerminalTransactionScanLogEntryAttachmentCreateResponse> PostTerminalTransactionScanLogAttachment(TerminalTransactionScanLogEntryAttachment attachment)
        {
            TerminalTransactionScanLogEntryAttachmentCreateResponse response = new TerminalTransactionScanLogEntryAttachmentCreateResponse
            {
                TerminalTransactionScanLogEntryID = attachment?.TerminalTransactionScanLogEntryID ?? 0,
                FileName = attachment?.FileName ?? string.Empty
            };
            MockTransaction transaction = FindTransactionOfScanLog(response.TerminalTransactionScanLogEntryID, out TerminalTransactionScanLogEntry entry);
            if (transaction == null || attachment.Content == null || attachment.Content.Length == 0)
            {
                return Task.FromResult(response);
            }

            TerminalTransactionScanLogEntryAttachment stored = Clone<TerminalTransactionScanLogEntryAttachment>(attachment);
            stored.ID = m_Data.NewID();
            m_Data.Attachments.Add(stored);
            entry.AttachmentCount++;

            response.ID = stored.ID;
            return Task.FromResult(response);
        }

        #endregion TERMINAL TRANSACTION - SCANLOG

        #region FUNCIONES DE CARGO

        /// <summary>
        /// As PostUpdateCargo without a transaction.
        /// </summary>
        public Task<bool> PutUpdateCargo(Cargo cargo)
        {
            return PostUpdateCargo(new CargoUpdateRequest { Cargo = cargo });
        }

        /// <summary>
        /// Keeps the pictures with the cargo; an unknown cargo or no content answers DocumentID 0.
        /// </summary>
        public Task<DocumentCreateResponse> PostCreateCargoDocument(CargoDocumentCreateRequest request)
        {
            DocumentCreateResponse response = new DocumentCreateResponse();
            Cargo cargo = FindCargo(request?.CargoID ?? 0);
            List<DocumentAttachment> attachments = (request?.DocumentAttachments ?? new List<DocumentAttachment>()).Where(x => x?.FileContent != null && x.FileContent.Length > 0).ToList();
            if (cargo == null || attachments.Count == 0)
            {
                return Task.FromResult(response);
            }

            MockDocument document = new MockDocument
            {
                ID = m_Data.NewID(),
                CargoID = cargo.ID,
                DocumentName = string.IsNullOrWhiteSpace(request.DocumentName) ? string.Format("Cargo {0}", cargo.ID) : request.DocumentName,
                DocumentAttachments = Clone<List<DocumentAttachment>>(attachments)
            };
            m_Data.Documents.Add(document);

            response.DocumentID = document.ID;
            response.DocumentName = document.DocumentName;
            return Task.FromResult(response);
        }

        /// <summary>
        /// Saves what the cargo page edits (goods, packages, unit, weight, volumes, measures,
        /// condition, marks, comments). False for an unknown cargo or packaging unit, fewer than
        /// one package or a negative weight or volume.
        /// </summary>
        public Task<bool> PostUpdateCargo(CargoUpdateRequest request)
        {
            Cargo changes = request?.Cargo;
            Cargo cargo = FindCargo(changes?.ID ?? 0);
            PackagingUnit packagingUnit = m_Data.PackagingUnits.FirstOrDefault(x => x.Id == (changes?.PackagingUnitID ?? 0));
            if (cargo == null || packagingUnit == null || changes.NrOfPackages < 1 || changes.GrossWeightKG < 0 || changes.VolumeCBM < 0 || changes.VolumeLDM < 0)
            {
                return Task.FromResult(false);
            }

            cargo.GoodsDescription = changes.GoodsDescription ?? string.Empty;
            cargo.NrOfPackages = changes.NrOfPackages;
            cargo.PackagingUnitID = packagingUnit.Id;
            cargo.PackagingUnit = packagingUnit.Name;
            cargo.GrossWeightKG = changes.GrossWeightKG;
            cargo.VolumeCBM = changes.VolumeCBM;
            cargo.VolumeLDM = changes.VolumeLDM;
            cargo.LengthMeters = changes.LengthMeters;
            cargo.WidthMeters = changes.WidthMeters;
            cargo.HeigthMeters = changes.HeigthMeters;
            cargo.CargoCondition = changes.CargoCondition;
            cargo.Marks = changes.Marks ?? string.Empty;
            cargo.Comments = changes.Comments ?? string.Empty;
            return Task.FromResult(true);
        }

        #endregion FUNCIONES DE CARGO

        #region FUNCIONES DE TERMINAL TRANSACTION

        /// <summary>
        /// Sets a scan's target zone (a zone of the terminal, or 1 for none). An unknown scan
        /// answers null and a closed transaction answers itself, so the page says "Transaction no
        /// longer active!"; an unknown zone answers an open transaction with ID 0 ("Failed Updating
        /// Target Zone").
        /// </summary>
        public Task<TerminalTransaction> PatchTerminalTransactionScanLogStorageZone(int ScanlogID, int StorageZoneID)
        {
            MockTransaction transaction = FindTransactionOfScanLog(ScanlogID, out TerminalTransactionScanLogEntry entry);
            if (transaction == null || transaction.TerminalTransactionStatus != TerminalTransactionStatus.Open)
            {
                return Task.FromResult(AnswerTransaction(transaction));
            }
            if (!IsTerminalZone(transaction.TerminalID, StorageZoneID))
            {
                return Task.FromResult(new TerminalTransaction { TerminalTransactionStatus = TerminalTransactionStatus.Open });
            }

            entry.TerminalStorageZoneID = StorageZoneID;
            entry.TerminalStorageZone = GetZoneName(transaction.TerminalID, StorageZoneID);
            return Task.FromResult(AnswerTransaction(transaction));
        }

        #endregion FUNCIONES DE TERMINAL TRANSACTION

        #region FUNCIONES DE TERMINAL LOADING BAY

        /// <summary>
        /// Empty for an unknown terminal.
        /// </summary>
        public Task<IEnumerable<TerminalLoadingBay>> GetTerminalLoadingBaysAsync(int terminalID)
        {
            return Task.FromResult<IEnumerable<TerminalLoadingBay>>((FindTerminal(terminalID)?.TerminalLoadingBays ?? new List<TerminalLoadingBay>()).Select(x => Clone<TerminalLoadingBay>(x)).ToList());
        }

        /// <summary>
        /// The bookings of one bay, or of all bays when the bay is missing or 0, that are not
        /// canceled and overlap the window; without dates the window is today. Throws when dtStart
        /// is after dtEnd.
        /// </summary>
        public Task<IEnumerable<TerminalBooking>> GetTerminalBookingsAsync(int terminalID, int? terminalLoadingBayID = null, DateTime dtStart = default(DateTime), DateTime dtEnd = default(DateTime))
        {
            if (dtStart == DateTime.MinValue && dtEnd == DateTime.MinValue)
            {
                dtStart = DateTime.Today;
                dtEnd = dtStart.AddDays(1);
            }
            else if (dtEnd == DateTime.MinValue)
            {
                dtEnd = dtStart.AddDays(1);
            }
            else if (dtStart == DateTime.MinValue)
            {
                dtStart = dtEnd.AddDays(-1);
            }
            if (dtStart > dtEnd)
            {
                throw new ArgumentException("dtStart must not be after dtEnd");
            }

            DateTime startUTC = ToUniversalTime(dtStart);
            DateTime endUTC = ToUniversalTime(dtEnd);
            List<int> bayIDs = (FindTerminal(terminalID)?.TerminalLoadingBays ?? new List<TerminalLoadingBay>())
                .Where(x => x.ID > 0 && (terminalLoadingBayID.GetValueOrDefault() <= 0 || x.ID == terminalLoadingBayID.Value)).Select(x => x.ID).ToList();
            List<TerminalBooking> bookings = m_Data.Bookings
                .Where(x => bayIDs.Contains(x.TerminalBayResourceID) && x.ResourceAllocationStatus != ResourceAllocationStatus.Canceled && x.StartDateAndTimeUTC < endUTC && x.EndDateAndTimeUTC > startUTC)
                .OrderBy(x => x.StartDateAndTimeUTC).Select(x => AnswerBooking(x)).ToList();
            return Task.FromResult<IEnumerable<TerminalBooking>>(bookings);
        }

        /// <summary>
        /// The booking's orders still to be handled; empty for an unknown booking or one without
        /// such orders.
        /// </summary>
        public Task<IEnumerable<ShippingOrderInfo>> GetTerminalBookingShippingOrdersAsync(int bookingID)
        {
            List<ShippingOrderInfo> orders = m_Data.ShippingOrders.Where(x => bookingID > 0 && x.BookingID == bookingID && !IsClosed(x)).Select(order => new ShippingOrderInfo
            {
                ID = order.ID,
                CreationDateAndTime = order.CreationDateAndTime,
                Reference = order.Reference,
                ShippingOrderStatus = order.ShippingOrderStatus,
                Status = order.ShippingOrderStatus.ToString(),
                ShippingOrderCategory = order.ShippingOrderCategory,
                Category = order.ShippingOrderCategory.ToString(),
                FirstLoadingDate = order.FirstLoadingDate,
                LastDeliveryDate = order.LastDeliveryDate,
                TruckID = order.TruckID,
                Truck = order.Truck,
                TrailerID = order.TrailerID,
                Trailer = order.Trailer,
                ResponsiblePersonName = order.ResponsiblePersonFullName
            }).ToList();
            return Task.FromResult<IEnumerable<ShippingOrderInfo>>(orders);
        }

        /// <summary>
        /// False for an unknown, canceled or completed booking or one whose vehicle has left.
        /// </summary>
        public Task<bool> PatchBookingVehicleArrival(int bookingID, DateTime ddtmReference)
        {
            TerminalBooking booking = m_Data.Bookings.FirstOrDefault(x => x.ID == bookingID);
            if (booking == null || booking.ResourceAllocationStatus == ResourceAllocationStatus.Canceled || booking.ResourceAllocationStatus == ResourceAllocationStatus.Completed
                || booking.VehicleDepartedDateAndTimeUTC.HasValue)
            {
                return Task.FromResult(false);
            }

            booking.VehicleArrivedDateAndTimeUTC = ToUniversalTime(ddtmReference);
            if (booking.ResourceAllocationStatus == ResourceAllocationStatus.New || booking.ResourceAllocationStatus == ResourceAllocationStatus.Acknowledged)
            {
                booking.ResourceAllocationStatus = ResourceAllocationStatus.VehicleArrived;
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Completes the booking. False for an unknown or canceled booking, one whose vehicle has
        /// not arrived, or a time before the arrival.
        /// </summary>
        public Task<bool> PatchBookingVehicleDeparture(int bookingID, DateTime ddtmReference)
        {
            TerminalBooking booking = m_Data.Bookings.FirstOrDefault(x => x.ID == bookingID);
            DateTime departure = ToUniversalTime(ddtmReference);
            if (booking == null || booking.ResourceAllocationStatus == ResourceAllocationStatus.Canceled || !booking.VehicleArrivedDateAndTimeUTC.HasValue
                || departure < booking.VehicleArrivedDateAndTimeUTC.Value)
            {
                return Task.FromResult(false);
            }

            booking.VehicleDepartedDateAndTimeUTC = departure;
            booking.ResourceAllocationStatus = ResourceAllocationStatus.Completed;
            return Task.FromResult(true);
        }

        #endregion FUNCIONES DE TERMINAL LOADING BAY

        #region FUNCIONES DE SHIPPING ORDERS

        /// <summary>
        /// With a transaction, each package and shipment carries its scan status in it (Matched,
        /// PartialMatch, NotMatched); without, None. Null for an unknown order.
        /// </summary>
        public Task<TerminalShippingOrder> GetTerminalShippingOrder(int ID, int transactionID = 0)
        {
            MockShippingOrder order = FindOrder(ID);
            if (order == null)
            {
                return Task.FromResult<TerminalShippingOrder>(null);
            }

            TerminalShippingOrder answer = Clone<TerminalShippingOrder>(order);
            MockTransaction transaction = FindTransaction(transactionID);
            if (transaction != null)
            {
                HashSet<int> scannedPackageIDs = new HashSet<int>(transaction.ScanLog.Select(x => x.ShipmentPackageID));
                foreach (ShippingOrderShipment shipment in answer.ShippingOrderShipments)
                {
                    foreach (ShipmentPackage package in shipment.ShipmentPackages)
                    {
                        package.ScanStatus = scannedPackageIDs.Contains(package.ID) ? ScanMatchStatus.Matched : ScanMatchStatus.NotMatched;
                    }
                    int matched = shipment.ShipmentPackages.Count(x => x.ScanStatus == ScanMatchStatus.Matched);
                    shipment.ShipmentDetails.ScanStatus = matched == 0 ? ScanMatchStatus.NotMatched
                        : matched == shipment.ShipmentPackages.Count ? ScanMatchStatus.Matched : ScanMatchStatus.PartialMatch;
                }
            }
            return Task.FromResult(answer);
        }

        #endregion FUNCIONES DE SHIPPING ORDERS

        #region Rules

        /// <summary>
        /// Answers are copies, so a caller that edits one changes nothing here until it saves.
        /// </summary>
        private static T Clone<T>(object value)
        {
            return value == null ? default(T) : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// Throws for the members that need to know the caller when nobody has logged in.
        /// </summary>
        private User RequireUser()
        {
            return CurrentUser ?? throw new InvalidOperationException("Not logged in!");
        }

        private TerminalDetails FindTerminal(int terminalID)
        {
            return m_Data.Terminals.FirstOrDefault(x => x.ID == terminalID);
        }

        private string GetTerminalName(int terminalID)
        {
            return FindTerminal(terminalID)?.Name ?? NoStorageZoneName;
        }

        /// <summary>
        /// Zone 1 is "(none)" in every terminal.
        /// </summary>
        private bool IsTerminalZone(int terminalID, int zoneID)
        {
            return zoneID == NoStorageZoneID || (FindTerminal(terminalID)?.TerminalStorageZones.Any(x => x.ID == zoneID) ?? false);
        }

        private string GetZoneName(int terminalID, int zoneID)
        {
            return FindTerminal(terminalID)?.TerminalStorageZones.FirstOrDefault(x => x.ID == zoneID)?.Name ?? NoStorageZoneName;
        }

        private MockShippingOrder FindOrder(int orderID)
        {
            return orderID > 0 ? m_Data.ShippingOrders.FirstOrDefault(x => x.ID == orderID) : null;
        }

        private static bool IsClosed(MockShippingOrder order)
        {
            return order.ShippingOrderStatus == ShippingOrderStatus.Completed || order.ShippingOrderStatus == ShippingOrderStatus.Canceled;
        }

        /// <summary>
        /// The open orders of a category at the terminal whose FirstLoadingDate..LastDeliveryDate
        /// overlaps the window.
        /// </summary>
        private IEnumerable<MockShippingOrder> FindOrdersInWindow(int terminalID, DateTime dtStart, DateTime dtEnd, ShippingOrderCategory category)
        {
            if (dtStart > dtEnd)
            {
                throw new ArgumentException("dtStart must not be after dtEnd");
            }
            return m_Data.ShippingOrders.Where(x => x.TerminalID == terminalID && x.ShippingOrderCategory == category && !IsClosed(x)
                && x.FirstLoadingDate <= dtEnd && x.LastDeliveryDate >= dtStart).OrderBy(x => x.FirstLoadingDate).ToList();
        }

        private TerminalDepartureShippingOrderInfo ToDepartureInfo(MockShippingOrder order)
        {
            return new TerminalDepartureShippingOrderInfo
            {
                Id = order.ID,
                Company = order.Company,
                Vehicle = order.Truck,
                Trailer = order.Trailer,
                Status = order.ShippingOrderStatus.ToString(),
                ShippingOrderStatus = order.ShippingOrderStatus,
                ActiveShipmentsCount = order.ShippingOrderShipments.Count,
                Reference = order.Reference,
                OpenTerminalTransactionID = FindOpenTransactionOfOrder(order.ID)?.ID ?? 0,
                DriverPersonId = order.DriverPersonID,
                DriverPersonFullName = order.DriverPersonFullName,
                DriverPersonEMail = order.DriverPersonEMail,
                DriverPersonMobile = order.DriverPersonMobile
            };
        }

        private MockTransaction FindTransaction(int transactionID)
        {
            return transactionID > 0 ? m_Data.Transactions.FirstOrDefault(x => x.ID == transactionID) : null;
        }

        private MockTransaction FindOpenTransactionOfOrder(int orderID)
        {
            return m_Data.Transactions.FirstOrDefault(x => x.ShippingOrderID == orderID && x.TerminalTransactionStatus == TerminalTransactionStatus.Open);
        }

        private MockTransaction FindTransactionOfScanLog(int scanLogID, out TerminalTransactionScanLogEntry entry)
        {
            foreach (MockTransaction transaction in m_Data.Transactions)
            {
                entry = scanLogID > 0 ? transaction.ScanLog.FirstOrDefault(x => x.ID == scanLogID) : null;
                if (entry != null)
                {
                    return transaction;
                }
            }
            entry = null;
            return null;
        }

        private static TerminalTransaction AnswerTransaction(MockTransaction transaction)
        {
            return Clone<TerminalTransaction>(transaction);
        }

        private TerminalTransaction JoinTransaction(MockTransaction transaction, User user)
        {
            if (!transaction.PersonIDs.Contains(user.Id))
            {
                transaction.PersonIDs.Add(user.Id);
            }
            return AnswerTransaction(transaction);
        }

        private Task<TerminalTransactionProcessBarcodeResponse> RefuseBarcode(MockTransaction transaction, string message)
        {
            return Task.FromResult(new TerminalTransactionProcessBarcodeResponse
            {
                TerminalTransaction = AnswerTransaction(transaction),
                ResponseMessage = message
            });
        }

        /// <summary>
        /// The zone an inventory audit transaction counts.
        /// </summary>
        private int GetAuditZoneID(MockTransaction transaction)
        {
            return m_Data.InventoryAudits.SelectMany(x => x.InventoryAuditZoneInfos).FirstOrDefault(x => x.TerminalTransactionID == transaction.ID)?.TerminalStorageZoneID ?? NoStorageZoneID;
        }

        /// <summary>
        /// Entry/departure with an order: its shipments and packages against the scanned packages,
        /// other scans not matched. Without an order: scans that are no cargo are not matched.
        /// Zone transfer: every scan is a cargo. Audit: the cargo registered in the zone against
        /// the scans.
        /// </summary>
        private void UpdateCounters(MockTransaction transaction)
        {
            MockShippingOrder order = FindOrder(transaction.ShippingOrderID);
            transaction.TotalShipments = transaction.MatchedShipments = 0;
            switch (transaction.TerminalTransactionCategory)
            {
                case TerminalTransactionCategory.TerminalZoneTransfer:
                    transaction.TotalPackages = transaction.MatchedPackages = transaction.ScanLog.Count;
                    transaction.NotMatchedBarcodes = 0;
                    break;

                case TerminalTransactionCategory.InventoryAudit:
                    int zoneID = GetAuditZoneID(transaction);
                    List<int> registeredIDs = m_Data.Cargos.Where(x => IsInTerminal(x, transaction.TerminalID) && x.TerminalStorageZoneID == zoneID).Select(x => x.ID).ToList();
                    transaction.TotalPackages = registeredIDs.Count;
                    transaction.MatchedPackages = transaction.ScanLog.Count(x => registeredIDs.Contains(x.CargoID));
                    transaction.NotMatchedBarcodes = transaction.ScanLog.Count - transaction.MatchedPackages;
                    break;

                default:
                    if (order == null)
                    {
                        transaction.TotalPackages = transaction.MatchedPackages = 0;
                        transaction.NotMatchedBarcodes = transaction.ScanLog.Count(x => x.CargoID == 0);
                        break;
                    }
                    HashSet<int> scannedPackageIDs = new HashSet<int>(transaction.ScanLog.Select(x => x.ShipmentPackageID));
                    transaction.TotalShipments = order.ShippingOrderShipments.Count;
                    transaction.TotalPackages = order.ShippingOrderShipments.Sum(x => x.ShipmentPackages.Count);
                    transaction.MatchedPackages = order.ShippingOrderShipments.SelectMany(x => x.ShipmentPackages).Count(x => scannedPackageIDs.Contains(x.ID));
                    transaction.MatchedShipments = order.ShippingOrderShipments.Count(x => x.ShipmentPackages.Count > 0 && x.ShipmentPackages.All(p => scannedPackageIDs.Contains(p.ID)));
                    transaction.NotMatchedBarcodes = transaction.ScanLog.Count(x => x.ShipmentPackageID == 0);
                    break;
            }
        }

        private void RemoveAttachments(IEnumerable<TerminalTransactionScanLogEntry> entries)
        {
            List<int> scanLogIDs = entries.Select(x => x.ID).ToList();
            m_Data.Attachments.RemoveAll(x => scanLogIDs.Contains(x.TerminalTransactionScanLogEntryID));
        }

        private Cargo FindCargo(int cargoID)
        {
            return cargoID > 0 ? m_Data.Cargos.FirstOrDefault(x => x.ID == cargoID) : null;
        }

        private Cargo FindCargoByBarcode(string barcode)
        {
            return m_Data.Cargos.Where(x => string.Equals(x.Tag, barcode, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.CargoStatus == CargoStatus.CheckedOut || x.CargoStatus == CargoStatus.Lost).ThenByDescending(x => x.ID).FirstOrDefault();
        }

        /// <summary>
        /// Cargo counts as at a terminal until it is checked out or lost.
        /// </summary>
        private static bool IsInTerminal(Cargo cargo, int terminalID)
        {
            return cargo.TerminalID == terminalID && cargo.CargoStatus != CargoStatus.CheckedOut && cargo.CargoStatus != CargoStatus.Lost;
        }

        private static string GetCargoBarcode(int cargoID)
        {
            return string.Format("CG{0:D8}", cargoID);
        }

        /// <summary>
        /// A received parcel becomes cargo: from its package of the order when it matched one,
        /// otherwise as one piece of unknown goods; its barcode stays its Tag.
        /// </summary>
        private Cargo CreateCargoFromScan(MockTransaction transaction, TerminalTransactionScanLogEntry entry)
        {
            Cargo cargo = new Cargo
            {
                ID = m_Data.NewID(),
                TerminalID = transaction.TerminalID,
                CreatedInTerminalTransactionID = transaction.ID,
                CreatedDateTime = DateTime.Now,
                CreatedDateTimeUTC = DateTime.UtcNow,
                CargoCondition = CargoCondition.OK,
                GoodsDescription = "Unknown goods",
                Tag = entry.Barcode
            };
            ShippingOrderShipment shipment = FindOrder(transaction.ShippingOrderID)?.ShippingOrderShipments.FirstOrDefault(x => x.ShipmentID == entry.ShipmentID);
            ShipmentPackage package = shipment?.ShipmentPackages.FirstOrDefault(x => x.ID == entry.ShipmentPackageID);
            if (package != null)
            {
                cargo.OriginalShipmentID = shipment.ShipmentID;
                cargo.NrOfPackages = package.NrOfPackages;
                cargo.PackagingUnitID = package.PackagingUnitID;
                cargo.PackagingUnit = package.PackagingUnit;
                cargo.GrossWeightKG = package.GrossWeightKG;
                cargo.VolumeCBM = package.VolumeCBM;
                cargo.VolumeLDM = package.VolumeLDM;
                cargo.LengthMeters = package.LengthMeters;
                cargo.WidthMeters = package.WidthMeters;
                cargo.HeigthMeters = package.HeigthMeters;
                cargo.GoodsDescription = string.IsNullOrWhiteSpace(package.GoodsDescription) ? shipment.ShipmentDetails.Goods : package.GoodsDescription;
                cargo.Marks = package.Marks;
            }
            m_Data.Cargos.Add(cargo);
            return cargo;
        }

        /// <summary>
        /// Puts the cargo at the transaction's terminal, zone and status, and into its history.
        /// </summary>
        private void PlaceCargo(Cargo cargo, MockTransaction transaction, int zoneID, CargoStatus cargoStatus)
        {
            cargo.TerminalID = transaction.TerminalID;
            cargo.TerminalStorageZoneID = zoneID;
            cargo.CargoStatus = cargoStatus;
            DescribeCargo(cargo);
            AddCargoHistory(cargo, transaction);
        }

        private void AddCargoHistory(Cargo cargo, MockTransaction transaction)
        {
            cargo.TerminalTransactions.RemoveAll(x => x.ID == transaction.ID);
            cargo.TerminalTransactions.Add(new CargoTerminalTransactionInfo
            {
                ID = transaction.ID,
                TerminalID = transaction.TerminalID,
                CreatedDateTime = transaction.CreatedDateTime,
                TerminalTransactionCategory = transaction.TerminalTransactionCategory,
                TerminalTransactionStatus = transaction.TerminalTransactionStatus,
                TerminalName = GetTerminalName(transaction.TerminalID),
                Description = transaction.Description,
                TerminalStorageZoneName = GetZoneName(cargo.TerminalID, cargo.TerminalStorageZoneID)
            });
        }

        /// <summary>
        /// Fills the names and the current status of the cargo's transactions.
        /// </summary>
        private void DescribeCargo(Cargo cargo)
        {
            cargo.TerminalName = GetTerminalName(cargo.TerminalID);
            cargo.TerminalStorageZoneName = GetZoneName(cargo.TerminalID, cargo.TerminalStorageZoneID);
            foreach (CargoTerminalTransactionInfo info in cargo.TerminalTransactions)
            {
                info.TerminalTransactionStatus = FindTransaction(info.ID)?.TerminalTransactionStatus ?? info.TerminalTransactionStatus;
            }
        }

        /// <summary>
        /// A new departure's order, made of its cargo: one shipment per cargo.
        /// </summary>
        private MockShippingOrder CreateDepartureOrder(MockTransaction transaction, List<Cargo> cargos)
        {
            TerminalDetails terminal = FindTerminal(transaction.TerminalID);
            MockShippingOrder order = new MockShippingOrder
            {
                ID = m_Data.NewID(),
                TerminalID = transaction.TerminalID,
                CreationDateAndTime = DateTime.Now,
                ShippingOrderStatus = ShippingOrderStatus.InProgress,
                Status = ShippingOrderStatus.InProgress.ToString(),
                ShippingOrderCategory = ShippingOrderCategory.TerminalDeparture,
                Category = ShippingOrderCategory.TerminalDeparture.ToString(),
                FirstLoadingDate = DateTime.Now,
                LastDeliveryDate = DateTime.Now,
                CompanyID = terminal.CompanyID,
                Company = terminal.Name,
                ResponsiblePersonID = transaction.ResponsiblePersonID,
                ResponsiblePersonFullName = transaction.ResponsiblePersonName
            };
            order.Reference = string.Format("DEP-{0}", order.ID);
            foreach (Cargo cargo in cargos)
            {
                ShippingOrderShipment shipment = new ShippingOrderShipment
                {
                    ID = m_Data.NewID(),
                    ShippingOrderID = order.ID,
                    ShipmentID = cargo.OriginalShipmentID > 0 ? cargo.OriginalShipmentID : m_Data.NewID()
                };
                shipment.ShipmentDetails.ID = shipment.ShipmentID;
                shipment.ShipmentDetails.Goods = cargo.GoodsDescription;
                shipment.ShipmentDetails.NrOfPackages = cargo.NrOfPackages;
                shipment.ShipmentDetails.PackagingUnitId = cargo.PackagingUnitID;
                shipment.ShipmentDetails.PackagingUnit = cargo.PackagingUnit;
                shipment.ShipmentDetails.GrossWeight = cargo.GrossWeightKG;
                shipment.ShipmentDetails.CBM = cargo.VolumeCBM;
                shipment.ShipmentDetails.LDM = cargo.VolumeLDM;
                shipment.ShipmentDetails.Marks = cargo.Marks;
                shipment.ShipmentDetails.Tag = cargo.Tag;
                shipment.ShipmentDetails.ConsignorAddress.CompanyName = terminal.Name;
                shipment.ShipmentPackages.Add(new ShipmentPackage
                {
                    ID = m_Data.NewID(),
                    ShipmentID = shipment.ShipmentID,
                    NrOfPackages = cargo.NrOfPackages,
                    PackagingUnitID = cargo.PackagingUnitID,
                    PackagingUnit = cargo.PackagingUnit,
                    GrossWeightKG = cargo.GrossWeightKG,
                    VolumeCBM = cargo.VolumeCBM,
                    VolumeLDM = cargo.VolumeLDM,
                    LengthMeters = cargo.LengthMeters,
                    WidthMeters = cargo.WidthMeters,
                    HeigthMeters = cargo.HeigthMeters,
                    GoodsDescription = cargo.GoodsDescription,
                    Marks = cargo.Marks,
                    Tag = cargo.Tag
                });
                order.ShippingOrderShipments.Add(shipment);
            }
            m_Data.ShippingOrders.Add(order);
            return order;
        }

        /// <summary>
        /// Fills the names, the zone statuses from their transactions and the audit status from
        /// the zones (Completed once all are, InProgress once one has begun).
        /// </summary>
        private void DescribeAudit(InventoryAudit audit)
        {
            audit.TerminalName = GetTerminalName(audit.TerminalID);
            audit.ResponsiblePersonName = m_Data.Users.FirstOrDefault(x => x.Id == audit.ResponsiblePersonID)?.FullName ?? string.Empty;
            foreach (InventoryAuditZoneInfo zone in audit.InventoryAuditZoneInfos)
            {
                zone.TerminalTransactionStatus = FindTransaction(zone.TerminalTransactionID)?.TerminalTransactionStatus ?? TerminalTransactionStatus.Unknown;
                zone.Status = zone.TerminalTransactionStatus.ToString();
                zone.TerminalStorageZoneName = GetZoneName(audit.TerminalID, zone.TerminalStorageZoneID);
            }
            if (audit.InventoryAuditStatus != InventoryAuditStatus.Canceled && audit.InventoryAuditZoneInfos.Count > 0)
            {
                if (audit.InventoryAuditZoneInfos.All(x => x.TerminalTransactionStatus == TerminalTransactionStatus.Completed))
                {
                    audit.InventoryAuditStatus = InventoryAuditStatus.Completed;
                }
                else if (audit.InventoryAuditZoneInfos.Any(x => x.TerminalTransactionStatus == TerminalTransactionStatus.Open || x.TerminalTransactionStatus == TerminalTransactionStatus.Completed))
                {
                    audit.InventoryAuditStatus = InventoryAuditStatus.InProgress;
                }
                else
                {
                    audit.InventoryAuditStatus = InventoryAuditStatus.New;
                }
            }
            audit.Status = audit.InventoryAuditStatus.ToString();
        }

        private TerminalBooking AnswerBooking(TerminalBooking booking)
        {
            TerminalBooking answer = Clone<TerminalBooking>(booking);
            answer.TerminalBayName = m_Data.Terminals.SelectMany(x => x.TerminalLoadingBays).FirstOrDefault(x => x.ID == booking.TerminalBayResourceID)?.Name ?? string.Empty;
            answer.ResourceAllocationTypeName = booking.ResourceAllocationType.ToString();
            answer.ResourceAllocationStatusName = booking.ResourceAllocationStatus.ToString();
            return answer;
        }

        /// <summary>
        /// Times the app sends without a kind are the device's local time.
        /// </summary>
        private static DateTime ToUniversalTime(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value : DateTime.SpecifyKind(value, DateTimeKind.Local).ToUniversalTime();
        }

        /// <summary>
        /// Letters and digits only, upper case: "ab-123 cd" and "AB123CD" are the same plate.
        /// </summary>
        private static string GetPlateText(string text)
        {
            StringBuilder plate = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (char.IsLetterOrDigit(c))
                {
                    plate.Append(char.ToUpperInvariant(c));
                }
            }
            return plate.ToString();
        }

        #endregion Rules
    }
}
