/*
 * Drives one MockDataStore per test through its public calls and checks the answers a page would
 * react to. The calls cover log-in, creating or joining a terminal transaction, scanning barcodes,
 * committing in each mode, inventory audit begin and reset, cargo creation with its label, truck
 * search and booking times. The private helpers LogIn, Create, Scan and Commit build the request
 * objects, so each test reads as a sequence of page actions against m_Store. Every test but the
 * first logs in first, and the tests expect the store to make the logged-in user the responsible
 * person of what it creates and to check that user on commit.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using IXLANO.GALTAZO.Terminal.Services;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// The back-end rules MockDataStore keeps over its sample data, each a branch a job's page
    /// checks. Every test works on a fresh copy of the data; anna (101) and ben (102) are its
    /// users, North Terminal (2) its terminal.
    /// </summary>
    public class MockDataStoreRuleTests
    {
        /// <summary>
        /// Ids as the sample data has them; tests compare the store's answers against these numbers
        /// directly instead of looking them up.
        /// </summary>
        private const int Terminal = 2;
        private const int Anna = 101;
        private const int Ben = 102;

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this field gives each test
        /// its own store, its own logged-in user and its own transaction counters.
        /// </summary>
        private readonly MockDataStore m_Store = new MockDataStore();

        /// <summary>
        /// Logs in with the sample data's password pattern of name plus "123" and fails the test at
        /// once if the store refuses, so later assertions never run with no current user.
        /// </summary>
        private async Task LogIn(string name)
        {
            Assert.NotNull(await m_Store.Authenticate(name, name + "123"));
        }

        /// <summary>
        /// Always targets the North Terminal; orderID left at 0 passes no particular order, as the
        /// zone-transfer and generate-departure tests do, and the commit mode defaults to Regular.
        /// </summary>
        private Task<TerminalTransaction> Create(TerminalTransactionCategory category, int orderID = 0,
            TerminalTransactionCommitMode commitMode = TerminalTransactionCommitMode.Regular)
        {
            return m_Store.CreateTerminalTransactionAsync(new TerminalTransactionCreateRequest
            {
                TerminalID = Terminal,
                TerminalTransactionCategory = category,
                ShippingOrderID = orderID,
                TerminalTransactionCommitMode = commitMode,
                Description = "Created in Terminal Application"
            });
        }

        /// <summary>
        /// The response carries both the new scan-log entry and the transaction as it stands after
        /// the scan, which the tests read for their counters and status.
        /// </summary>
        private Task<TerminalTransactionProcessBarcodeResponse> Scan(int transactionID, string barcode)
        {
            return m_Store.PostTerminalTransactionProcessBarcodeAsync(new TerminalTransactionProcessBarcodeRequest { TerminalTransactionID = transactionID, Barcode = barcode });
        }

        /// <summary>
        /// zoneID fills the destination storage zone; only the zone-transfer test sets it, and
        /// every other test leaves it at 0.
        /// </summary>
        private Task<TerminalTransactionCommitResponse> Commit(int transactionID, int zoneID = 0)
        {
            return m_Store.CommitTerminalTransaction(new TerminalTransactionCommitRequest { TerminalTransactionID = transactionID, CargoTransferDestinationTerminalStorageZoneID = zoneID });
        }

        [Fact]
        public async Task Authenticate_RightPasswordGivesSessionKey_WrongGivesNull()
        {
            // A successful log-in both returns the user with a non-empty token and sets
            // CurrentUser, which the store's later calls read.
            User user = await m_Store.Authenticate("anna", "anna123");
            Assert.Equal(Anna, user.Id);
            Assert.False(string.IsNullOrEmpty(user.Token));
            Assert.Equal(Anna, m_Store.CurrentUser.Id);

            // Another user's password for anna yields null rather than an exception.
            Assert.Null(await m_Store.Authenticate("anna", "ben123"));
        }

        [Fact]
        public async Task CreateTransaction_OpensItForTheCaller_AndTheArrivingListShowsIt()
        {
            await LogIn("anna");

            // Order 1003 is expected among the orders arriving at terminal 2 within six hours
            // either side of midnight today.
            TerminalTransaction transaction = await Create(TerminalTransactionCategory.TerminalEntry, 1003);

            Assert.True(transaction.ID > 0);
            Assert.Equal(TerminalTransactionStatus.Open, transaction.TerminalTransactionStatus);
            Assert.Equal(Anna, transaction.ResponsiblePersonID);
            Assert.Equal(1003, transaction.ShippingOrderID);
            // The status call answers an int, so Open is cast before comparing.
            Assert.Equal((int)TerminalTransactionStatus.Open, await m_Store.GetTerminalTransactionStatusAsync(transaction.ID));
            var arriving = await m_Store.GetShippingOrderArrivingAsync(Terminal, DateTime.Today.AddHours(-6), DateTime.Today.AddHours(6));
            // The arriving list links the order to the transaction just opened on it through
            // OpenTerminalTransactionID.
            Assert.Equal(transaction.ID, arriving.Single(x => x.Id == 1003).OpenTerminalTransactionID);
        }

        [Fact]
        public async Task CreateTransaction_ForOrderWithOpenOne_JoinsIt_AndRemovePersonTakesTheCallerOff()
        {
            await LogIn("anna");
            // Before joining, anna is not on transaction 9001, so removing her reports false.
            Assert.False(await m_Store.RemovePersonWithoutScanlogAsync(9001, Anna));

            // The Departing page's "join" passes only the order.
            TerminalTransaction joined = await Create(TerminalTransactionCategory.TerminalDeparture, 2002);

            // Order 2002 already has open transaction 9001 owned by ben, so creating a departure
            // for it returns that transaction instead of a new one, and ben stays responsible.
            Assert.Equal(9001, joined.ID);
            Assert.Equal(Ben, joined.ResponsiblePersonID);
            // The first removal of anna succeeds, a second finds her gone, and the call for ben is
            // refused too; the transaction's scan log still holds its one entry.
            Assert.True(await m_Store.RemovePersonWithoutScanlogAsync(9001, Anna));
            Assert.False(await m_Store.RemovePersonWithoutScanlogAsync(9001, Anna));
            Assert.False(await m_Store.RemovePersonWithoutScanlogAsync(9001, Ben));
            Assert.Single((await m_Store.GetTerminalTransactionAsync(9001)).ScanLog);
        }

        [Fact]
        public async Task ProcessBarcode_MatchedUnmatchedAndDuplicate()
        {
            await LogIn("anna");
            TerminalTransaction transaction = await Create(TerminalTransactionCategory.TerminalEntry, 1003);

            // PKG1003001 belongs to order 1003 and maps to package 50041, so it counts as matched
            // and comes back with no message.
            TerminalTransactionProcessBarcodeResponse matched = await Scan(transaction.ID, "PKG1003001");
            Assert.True(matched.TerminalTransactionScanLogEntry.ID > 0);
            Assert.Equal(50041, matched.TerminalTransactionScanLogEntry.ShipmentPackageID);
            Assert.True(string.IsNullOrEmpty(matched.ResponseMessage));
            Assert.Equal(1, matched.TerminalTransaction.MatchedPackages);

            // Taken, but flagged: the page shows the notice as a toast.
            TerminalTransactionProcessBarcodeResponse unmatched = await Scan(transaction.ID, "XYZ000777");
            // The unmatched barcode is still logged with its own ID, but with ShipmentPackageID 0
            // and a notice naming the order.
            Assert.True(unmatched.TerminalTransactionScanLogEntry.ID > 0);
            Assert.Equal(0, unmatched.TerminalTransactionScanLogEntry.ShipmentPackageID);
            Assert.Contains("not part of shipping order 1003", unmatched.ResponseMessage);
            Assert.Equal(1, unmatched.TerminalTransaction.NotMatchedBarcodes);

            // The first barcode again in lower case counts as a repeat, so matching ignores case:
            // no entry is made (ID 0) and the log still holds only the two earlier scans.
            TerminalTransactionProcessBarcodeResponse duplicate = await Scan(transaction.ID, "pkg1003001");
            Assert.Equal(0, duplicate.TerminalTransactionScanLogEntry.ID);
            Assert.Contains("already scanned", duplicate.ResponseMessage);
            Assert.Equal(2, duplicate.TerminalTransaction.ScanLog.Count);
        }

        [Fact]
        public async Task Commit_ByNonResponsiblePerson_IsRefusedWithTheirName()
        {
            await LogIn("anna");

            // Transaction 9001 belongs to ben; anna's commit is refused, its status stays Open,
            // and the message names the responsible person after a newline.
            TerminalTransactionCommitResponse response = await Commit(9001);

            Assert.False(response.IsCommitted);
            Assert.Equal("Only the responsible person, \nBen Okafor, can commit the transaction", response.ErrorMessage);
            Assert.Equal((int)TerminalTransactionStatus.Open, await m_Store.GetTerminalTransactionStatusAsync(9001));
        }

        [Fact]
        public async Task ClosedTransaction_RefusesCommitAndScans_WithInvalidStatus()
        {
            await LogIn("ben");
            // Ben, the responsible person, commits 9001 first; after that it is Completed, and
            // both a second commit and a new scan get the same status error.
            Assert.True((await Commit(9001)).IsCommitted);

            TerminalTransactionCommitResponse again = await Commit(9001);
            TerminalTransactionProcessBarcodeResponse scan = await Scan(9001, "CG00000304");

            Assert.False(again.IsCommitted);
            Assert.Equal("Invalid terminal transaction status", again.ErrorMessage);
            Assert.Equal("Invalid terminal transaction status", scan.ResponseMessage);
            Assert.Equal(TerminalTransactionStatus.Completed, scan.TerminalTransaction.TerminalTransactionStatus);
        }

        [Fact]
        public async Task GenerateDepartureOrderCommit_AnswersTheNewDepartureOrder()
        {
            await LogIn("anna");
            // With no order and the GenerateTerminalDepartureShippingOrder mode, the commit is
            // expected to create the departure order rather than need one up front.
            TerminalTransaction transaction = await Create(TerminalTransactionCategory.TerminalDeparture, 0, TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder);
            Assert.Equal(TerminalTransactionCommitMode.GenerateTerminalDepartureShippingOrder, transaction.TerminalTransactionCommitMode);
            Assert.True((await Scan(transaction.ID, "CG00000305")).TerminalTransactionScanLogEntry.ID > 0);

            TerminalTransactionCommitResponse response = await Commit(transaction.ID);

            // The response carries the new order's id; that order lists the one scanned cargo as
            // active, and cargo 305, scanned as CG00000305, is now checked out.
            Assert.True(response.IsCommitted);
            Assert.True(response.ShippingOrderID > 0);
            TerminalDepartureShippingOrderInfo order = await m_Store.GetTerminalDepartureShippingOrderInfo(response.ShippingOrderID);
            Assert.Equal(1, order.ActiveShipmentsCount);
            Assert.Equal(CargoStatus.CheckedOut, (await m_Store.GetCargoDetailsByIDAsync(305)).CargoStatus);
        }

        [Fact]
        public async Task ZoneTransferCommit_NeedsAZone_ThenMovesTheCargo()
        {
            await LogIn("anna");
            TerminalTransaction transaction = await Create(TerminalTransactionCategory.TerminalZoneTransfer);
            TerminalTransactionProcessBarcodeResponse scan = await Scan(transaction.ID, "CG00000305");
            // A zone-transfer scan records the cargo's current zone, 13 here, on its log entry.
            Assert.Equal(13, scan.TerminalTransactionScanLogEntry.TerminalStorageZoneID);

            // A commit with no destination zone is refused with a prompt; the same transaction
            // then commits with zone 11, so the refusal left it open.
            Assert.Equal("Choose the destination storage zone", (await Commit(transaction.ID)).ErrorMessage);
            Assert.True((await Commit(transaction.ID, 11)).IsCommitted);

            // The cargo comes back with both the new zone id and that zone's display name.
            Cargo cargo = await m_Store.GetCargoDetailsByIDAsync(305);
            Assert.Equal(11, cargo.TerminalStorageZoneID);
            Assert.Equal("A - Inbound", cargo.TerminalStorageZoneName);
        }

        [Fact]
        public async Task InventoryAudit_BeginOpensDraftZone_ResetOnlyByResponsibleBackToDraft()
        {
            await LogIn("anna");

            // Beginning audit 9101 opens it with the requesting person as responsible.
            InventoryAuditResponse begun = await m_Store.BeginInventoryAuditTerminalTransactionAsync(new InventoryAuditRequest { TerminalTransactionID = 9101, ResponsiblePersonID = Anna });
            Assert.Equal(TerminalTransactionStatus.Open, begun.TerminalTransaction.TerminalTransactionStatus);
            Assert.Equal(Anna, begun.TerminalTransaction.ResponsiblePersonID);

            // Ben is not responsible, so his reset is refused and the answer still shows Open.
            InventoryAuditResponse refused = await m_Store.ResetInventoryAuditTerminalTransactionAsync(new InventoryAuditRequest { TerminalTransactionID = 9101, ResponsiblePersonID = Ben });
            Assert.StartsWith("Only the responsible person, \nAnna Novak", refused.ResponseMessage);
            Assert.Equal(TerminalTransactionStatus.Open, refused.TerminalTransaction.TerminalTransactionStatus);

            // Anna's reset moves the audit to status 999, both in the answer and in the store; the
            // enum value is cast to int to compare.
            InventoryAuditResponse reset = await m_Store.ResetInventoryAuditTerminalTransactionAsync(new InventoryAuditRequest { TerminalTransactionID = 9101, ResponsiblePersonID = Anna });
            Assert.Equal(999, (int)reset.TerminalTransaction.TerminalTransactionStatus);
            Assert.Equal(999, await m_Store.GetTerminalTransactionStatusAsync(9101));

            // Audit 9103 is already Completed, so beginning it does not reopen it; the answer
            // keeps Completed and carries a message.
            InventoryAuditResponse completed = await m_Store.BeginInventoryAuditTerminalTransactionAsync(new InventoryAuditRequest { TerminalTransactionID = 9103, ResponsiblePersonID = Anna });
            Assert.Equal(TerminalTransactionStatus.Completed, completed.TerminalTransaction.TerminalTransactionStatus);
            Assert.False(string.IsNullOrEmpty(completed.ResponseMessage));
        }

        [Fact]
        public async Task CreateCargo_ReturnsItsLabelAsARealPdf_AndItsBarcodeFindsIt()
        {
            await LogIn("anna");

            // ReturnCargoLabelPDF asks for the label bytes to come back with the new cargo.
            CargoCreateResponse response = await m_Store.CreateNewCargoAndGenerateBarcode(new CargoCreateRequest
            {
                NewCargo = new Cargo { TerminalID = Terminal, PackagingUnitID = 2, NrOfPackages = 1, GoodsDescription = "Test pallet", CargoStatus = CargoStatus.New, TerminalStorageZoneID = 1 },
                ReturnCargoLabelPDF = true
            });

            Assert.True(response.Cargo.ID > 0);
            // A PDF starts with the %PDF- header and contains the %%EOF marker; checking both
            // rules out an empty or non-PDF byte array.
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(response.CargoLabelPDF, 0, 5));
            Assert.Contains("%%EOF", Encoding.ASCII.GetString(response.CargoLabelPDF));
            // The new cargo's Tag works as its barcode: looking it up returns the new id.
            Assert.Equal(response.Cargo.ID, await m_Store.GetCargoByBarcodeAsync(response.Cargo.Tag));
        }

        [Fact]
        public async Task SearchTruck_IgnoresDashesSpacesAndCase_UnknownPlateGivesIdZero()
        {
            await LogIn("anna");

            // "ab 123cd" is lower case with a space where the plate has dashes; the search still
            // finds AB-123-CD, with drivers 601 and 602 in that order.
            SearchVehicleResponse truck = await m_Store.SearchTruckAsync(new SearchTruckRequest { Name = "ab 123cd" });
            Assert.Equal("AB-123-CD", truck.Name);
            Assert.Equal(new[] { 601, 602 }, truck.ActiveDrivers.Select(x => x.ID));

            // An unknown plate gives a response whose ID is 0 rather than null.
            Assert.Equal(0, (await m_Store.SearchTruckAsync(new SearchTruckRequest { Name = "ZZ-000-ZZ" })).ID);
        }

        [Fact]
        public async Task Booking_DepartureNeedsArrivalFirst_AndNotEarlierThanIt()
        {
            await LogIn("anna");
            // One arrival time anchors every check, so the relative times below are exact.
            DateTime arrival = DateTime.Now;

            // Booking 702 has no arrival yet, so a departure is refused; after the arrival, a
            // departure five minutes earlier is refused and one thirty minutes later is accepted.
            Assert.False(await m_Store.PatchBookingVehicleDeparture(702, arrival));
            Assert.True(await m_Store.PatchBookingVehicleArrival(702, arrival));
            Assert.False(await m_Store.PatchBookingVehicleDeparture(702, arrival.AddMinutes(-5)));
            Assert.True(await m_Store.PatchBookingVehicleDeparture(702, arrival.AddMinutes(30)));

            // Completed: no new arrival.
            Assert.False(await m_Store.PatchBookingVehicleArrival(702, arrival.AddMinutes(40)));
        }
    }
}
