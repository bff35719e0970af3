/*
 * Works the terminal app end to end the way a person would, with one fact per user job. Each test
 * types, taps, selects, scans, swipes and answers dialogs by the text the screen shows, then
 * asserts on what is visible afterwards. Several tests call Start again on the same data folder to
 * check what the device keeps across a restart. Many stop the back end midway with StopBackEnd to
 * check that every failure is shown and the page still takes input. Small private helpers lead to
 * shared starting points (a new departure at vehicle selection, an audit list) and decide between
 * an image path and typed input.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// One test a job of DESIGN.md's list (1-22): the App started by TerminalHost with the
    /// AzureDataStore against GaltazoApi (job 22: the MockDataStore), worked as a person would,
    /// checked on what the person sees.
    /// </summary>
    public class JobTests : JobTestBase
    {
        /// <summary>
        /// Taken from the server class, so typed endpoint names and expected success messages use
        /// the name the server answers to.
        /// </summary>
        private const string Endpoint = GaltazoApiServer.Endpoint;

        [Fact]
        public void Job01_LogIn_ManuallyThenAutomaticallyOnTheNextStart()
        {
            // A fresh data folder, so the app opens on the connection setup.
            Start();
            Type("(API Endpoint Name)", Endpoint);
            Tap("<Save and Test>");
            Answer("OK");
            // The login page's first entry is the username and its second the password.
            TypeEntry(0, "anna");
            TypeEntry(1, "wrong");
            Tap("<Login>");
            See("(LoginPage)", "Invalid Credentials");
            TypeEntry(0, "anna");
            TypeEntry(1, "anna123");
            Tap("<Login>");
            See("=== Terminal Bookings ===");

            // Restart on the same folder with nothing typed: reaching the bookings screen shows
            // the login was kept.
            Start();
            See("=== Terminal Bookings ===");
            Run("tab Settings");
            See("Current User: Anna Novak");
        }

        [Fact]
        public void Job02_ConfigureApiEndpoint_EmptyAndWrongNamesRefused()
        {
            Start();
            See("(ConfigureConnectionPage)");
            // First an empty name, then an unknown one, then the real one, each with its own
            // message.
            Tap("<Save and Test>");
            See("Enter Endpoint Name!");
            TypeEntry(0, "no-such-endpoint");
            Tap("<Save and Test>");
            See("Connection Failed!");
            TypeEntry(0, Endpoint);
            Tap("<Save and Test>");
            See("Connection to " + Endpoint + " Succeeded!");
            Answer("OK");
            See("(LoginPage)");

            // After a restart the login page shows the endpoint saved earlier.
            Start();
            See("(LoginPage)", "Connected to: " + Endpoint);

            // A connection test that can't reach the back end keeps the endpoint that worked.
            Tap("Configure Connection");
            // With the back end gone, the failure shown is the connection error rather than
            // "Connection Failed!".
            StopBackEnd();
            TypeEntry(0, "other-endpoint");
            Tap("<Save and Test>");
            See("Connection refused");
            // Restarted on the same port before cancelling, so logging in with the saved endpoint
            // works again.
            RestartBackEnd();
            Tap("<Cancel>");
            Type("(Username)", "anna");
            Type("(Password)", "anna123");
            Tap("<Login>");
            See("(LoadingBaysPage)");
        }

        [Fact]
        public void Job03_ChooseTerminal_KeptOnTheNextStart()
        {
            // No terminal chosen yet, so bookings are empty and the tappable hint is shown.
            LogIn();
            See("No bookings found for today");
            Tap("No terminal selected!");
            // Exactly two terminals are offered, in this order.
            See("(SettingsPage)", "Current User: Anna Novak", "0)North Terminal  1)South Depot");
            NotSee("Old Yard");
            Pick("Select Terminal", "North Terminal");
            Run("tab Bookings");
            See("Select Loading Bay: All bays", "IN-1001");
            NotSee("No terminal selected!");

            Start();
            Run("tab Settings");
            See("Select Terminal: North Terminal");
        }

        [Fact]
        public void Job04_LogOut_AndOpenVendorSite()
        {
            LogIn();
            Run("tab Settings");
            Tap("<About>");
            // Device actions appear as "[device]" notes on the screen instead of really opening a
            // browser.
            See("[device] browser opens http://www.freight-portal.example");
            Tap("<Logout>");
            See("(LoginPage)", "Connected to: " + Endpoint);

            // After logout a restart must land on the login page, not log in automatically.
            Start();
            See("(LoginPage)");
        }

        [Fact]
        public void Job05_BookingsPerLoadingBay()
        {
            LogInAtTerminal();
            See("IN-0999", "IN-1001", "IN-1002/1003", "OUT-2001", "OUT-QP");
            Pick("Select Loading Bay", "Bay 1");
            // "list, 2 rows" pins the row count under the Bay 1 filter.
            See("list, 2 rows", "IN-0999", "IN-1001");
            NotSee("OUT-2001");
            Pick("Select Loading Bay", "Bay 3");
            See("OUT-2001");
            NotSee("IN-1001");
        }

        [Fact]
        public void Job06_VehicleArrivalAndDeparture_CallDriver()
        {
            LogInAtTerminal();
            // The second argument limits the lookup to the IN-1001 row; 701 is the booking's
            // number shown in the prompt.
            Tap("VEHICLE ARRIVED", "IN-1001");
            See("Do you want to set the actual vehicle arrival time on booking 701?");
            Answer("Yes");
            See("[toast] Actual Arrival Time Set!");
            // Refreshed so the row status comes from the back end, not the page.
            Run("refresh");
            Assert.Contains("VehicleArrived", Row("IN-1001"));

            Tap("VEHICLE DEPARTED", "IN-1001");
            See("Do you want to set the actual vehicle departure time on booking 701?");
            Answer("Yes");
            See("[toast] Actual Departure Time Set!");

            // The row's first area dials the driver's number.
            Tap("(area)", "IN-1001");
            See("[device] phone dials +31 6 1234 5678");

            // A call that fails is told as a failure, and the page takes the next tap.
            StopBackEnd();
            // The confirmation still appears, the call fails with a toast, and a second tap proves
            // the page is not stuck.
            Tap("VEHICLE ARRIVED", "IN-1001");
            Answer("Yes");
            See("[toast] Failed To Set Actual Arrival Time");
            Tap("VEHICLE ARRIVED", "IN-1001");
            See("Do you want to set the actual vehicle arrival time on booking 701?");
        }

        [Fact]
        public void Job07_TransactionFromBooking()
        {
            LogInAtTerminal();
            // The Terminal area of the row starts a transaction: a completed booking is refused,
            // and one with two orders asks which order to use.
            Tap("(area)  |  Terminal", "IN-0999");
            See("Booking already Completed!");
            Answer("Ok");
            Tap("(area)  |  Terminal", "IN-1002/1003");
            See("Choose a Shipping Order", "Order 1002", "Order 1003");
            Answer("Order 1003");
            See("Do you want to start a loading transaction for Booking 702 on shipping order 1003 ?");
            Answer("Yes");
            See("(TerminalCheckInPage)", "1003 ::: SE-44-PQ ::: 702", "<Check In>");

            // Without the back end the booking's orders can't be fetched: the error is shown, every time.
            Run("back");
            // Leaving the check-in page asks for confirmation; Yes returns to the bookings.
            Answer("Yes");
            StopBackEnd();
            Tap("(area)  |  Terminal", "IN-1001");
            See("Connection refused");
            Answer("Ok");
            // The same error on the second tap shows that nothing is cached from the failed fetch.
            Tap("(area)  |  Terminal", "IN-1001");
            See("Connection refused");
        }

        [Fact]
        public void Job08_ArrivingOrders_StartJoinAndNewEntry()
        {
            LogInAtTerminal();
            Run("tab Orders");
            // Selects the row showing 1003 in the first list on the screen.
            Select("1003");
            See("Do you want to start a loading transaction on shipping order: 1003 ?");
            Answer("Yes");
            See("1003 ::: SE-44-PQ", "<Check In>");
            // The title includes the generated transaction number, so it can be compared after the
            // restart.
            string title = Regex.Match(Screen, "=== Transaction \\d+ ===").Value;
            Run("scan PKG1003001");

            // The device restarts with the transaction left open: the order is joined again.
            Start();
            Run("tab Orders");
            // The icon marks the order whose transaction is still open.
            Assert.Contains("(icon play-circle)", Row("1003"));
            Select("1003");
            See("Do you want to join an existing transaction on shipping order: 1003 ?");
            Answer("Yes");
            // The same title and the earlier scan show the old transaction was joined, not
            // replaced.
            See(title, "PKG1003001");
            Run("back");
            Answer("Yes");

            Tap("<Create new entry>");
            See("(TerminalCheckInPage)", "New Shipping Order", "<Check In>");
        }

        [Fact]
        public void Job09_DepartingOrders_JoinAndNewDepartureGeneratingOrder()
        {
            LogInAtTerminal();
            Run("tab Orders");
            Run("tab Departing");
            Select("2002");
            See("Do you want to join an existing transaction on shipping order: 2002 ?");
            Answer("Yes");
            // Transaction 9001 already exists in the sample data under another user.
            See("=== Transaction 9001 ===", "CG00000303", "<Check Out>");
            Tap("<Check Out>");
            // That user's transaction can't be committed here; the message names who can commit
            // it.
            See("Ben Okafor, can commit the transaction");
            Answer("Ok");
            Run("back");
            See("Transaction will be left open", "Ben Okafor, can drop this transaction");
            Answer("Ok");

            // A new departure needs a scan before check-out; committing it leads on to vehicle
            // selection.
            Tap("<Create new departure>");
            See("New Shipping Order", "<Check Out>");
            Run("scan CG00000304");
            Tap("<Check Out>");
            Answer("Yes");
            See("Transaction completed");
            Answer("OK");
            See("=== Select a Vehicle ===");
        }

        [Fact]
        public void Job10_ScanRemoveCommitAndCancel()
        {
            LogInAtTerminal();
            OpenArrivingOrder("1001");
            Run("scan PKG1001001");
            Run("scan PKG1001002");
            // An unknown barcode gives a toast but is still listed, so the count becomes 3.
            Run("scan XYZ");
            See("[toast] Barcode XYZ is not part of shipping order 1001!", "3 barcodes");
            // The arguments are the list's element number, the row index of XYZ, and the swipe
            // item to use.
            Run("swipe " + N("list, ") + " " + RowOf("XYZ") + " 1");
            See("Remove this scanlog?");
            Answer("Yes");
            See("2 barcodes");
            NotSee("XYZ");
            Tap("<Check In>");
            // Unmatched packages raise a warning; Yes commits anyway.
            See("You have not matched all the packages and shipments!");
            Answer("Yes");
            See("Transaction completed");
            Answer("OK");
            See("(OrdersTabPage)");
            // The completed order's consignor no longer appears in the list.
            NotSee("Brightline Foods");

            // Opening an order and backing out at once asks to drop the transaction; afterwards
            // 1003 offers a new start, not a join.
            OpenArrivingOrder("1003");
            Run("back");
            See("Are you sure you want to cancel the transaction? The transaction will be dropped");
            Answer("Yes");
            Select("1003");
            See("Do you want to start a loading transaction on shipping order: 1003 ?");
        }

        [Fact]
        public void Job11_ChangeScanTargetZone()
        {
            LogInAtTerminal();
            OpenArrivingOrder("1003");
            Run("scan PKG1003001");
            // The Zone frame (numbered just before its icon) carries the tap.
            Run("tap " + (N("<(icon exchange)>", "PKG1003001") - 1));
            // The zone chooser lists the zones; the answer picks B.
            See("Scan or Select Zone", "A - Inbound", "C - Outbound");
            Answer("B - Racks");
            See("Change cargo target zone to B - Racks");
            Answer("Yes");
            See("[toast] Target Zone Changed");
            Run("refresh");
            // Refreshed so the row shows the zone as the back end stores it.
            Assert.Contains("Zone: B - Racks", Row("PKG1003001"));
        }

        [Fact]
        public void Job12_PhotoOfPackageUploaded()
        {
            // The file sits in the data folder, which Dispose deletes.
            string photo = Path.Combine(DataDirectory, "package.png");
            // Fixed bytes are written so the photo command has a real image file to hand to the
            // camera.
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            LogInAtTerminal();
            OpenArrivingOrder("1003");
            Run("scan PKG1003001");
            Tap("<(icon camera)>", "PKG1003001");
            See("camera open");
            Run("photo " + photo);
            See("[toast] Uploading", "[toast] Upload Completed");
            Run("refresh");
            // After the upload the row must end with a line holding only 1.
            Assert.Matches(new Regex(@"\n\s+1$", RegexOptions.Multiline), Row("PKG1003001"));

            // An upload that can't reach the back end is told as failed.
            StopBackEnd();
            Tap("<(icon camera)>", "PKG1003001");
            Run("photo " + photo);
            See("[toast] Upload Failed");
        }

        [Fact]
        public void Job13_CreateCargoWithDimensionsPrintLabel_ThenEditIt()
        {
            LogInAtTerminal();
            OpenArrivingOrder("1003");
            // The plus icon opens cargo creation; submitting it empty is refused first.
            Tap("(icon plus)");
            See("=== Create Cargo ===");
            Tap("<Create and print label>");
            See("Description field cannot be empty.");
            TypeEntry(0, "Test crate");
            Pick("Select packaging unit", "Pallet");
            // The third entry on the form.
            TypeEntry(2, "250");
            Tap("<Set dimensions>");
            // The dimensions dialog has three entries, filled with 120, 80 and 100.
            TypeEntry(0, "120");
            TypeEntry(1, "80");
            TypeEntry(2, "100");
            Tap("<Ok>");
            // 0.96 is 120 × 80 × 100 divided by a million.
            See("entry \"0.96\"", "entry \"0.4\"");
            Tap("<Create and print label>");
            See("[printer] printed label.pdf", "Please scan the barcode from the printed label!");
            Answer("OK");
            // Latin1 maps every byte to one character, so the PDF can be searched as text.
            string label = File.ReadAllText(Path.Combine(OutputDirectory, "label.pdf"), Encoding.Latin1);
            Assert.StartsWith("%PDF", label);
            Assert.Contains("Goods: Test crate", label);

            // The barcode is read from the printed label, so the test scans the tag the app
            // generated.
            string tag = Regex.Match(label, @"Barcode: (CG\d+)").Groups[1].Value;
            Run("scan " + tag);
            // Swipe item 2 opens cargo editing.
            Run("swipe " + N("list, ") + " " + RowOf(tag) + " 2");
            See("=== Edit Cargo", "entry \"Test crate\"", "Select packaging unit: Pallet");
            TypeEntry(0, "Test crate XL");
            Tap("<Save>");
            See("Cargo saved successfully!");
            Answer("OK");
            // Reopened to confirm the edit was saved.
            Run("swipe " + N("list, ") + " " + RowOf(tag) + " 2");
            See("entry \"Test crate XL\"");
        }

        [Fact]
        public void Job14_ShippingOrderDetails()
        {
            LogInAtTerminal();
            Run("tab Orders");
            // On an order row, swipe item 1 opens the order details.
            Run("swipe " + N("list, ") + " " + RowOf("1001") + " 1");
            See("=== Order 1001 Details ===", "Consignor: Brightline Foods");
            Run("tab Packages");
            See("PKG1001001", "PKG1001002");

            // A reload that can't reach the back end says so.
            StopBackEnd();
            // Refreshing with the back end gone must report the connection error.
            Run("refresh");
            See("Connection refused");
        }

        [Fact]
        public void Job15_DeliveryOrder_FindTruckAndChooseDriver()
        {
            LogInAtTerminal();
            // Ends on vehicle selection after committing a new departure of this cargo.
            NewDepartureToDriverSearch("CG00000304");
            TypeEntry(0, "ZZ-000");
            See("No truck found!");
            // If both tools are on PATH, the plate is rendered as an image and read through the
            // camera; otherwise it is typed.
            if (OnPath("tesseract") && OnPath("convert"))
            {
                string plate = Path.Combine(DataDirectory, "plate.png");
                // Draws the plate text in black on a 600×160 white canvas.
                RunTool("convert", "-size 600x160 xc:white -fill black -pointsize 90 -gravity center -annotate 0 AB-123-CD " + plate);
                Tap("Camera");
                Run("photo " + plate);
            }
            else
            {
                TypeEntry(0, "AB-123-CD");
            }
            // Both paths must reach the same truck and list its drivers.
            See("Truck found: AB-123-CD", "Hauler Express", "Piet", "Marta");
            Select("Marta");
            See("Do you want to select Marta Kowalska as a driver?");
            Answer("Yes");
            // The completed page shows the hauler, the plate, the chosen driver and their e-mail.
            See("(ShippingOrderCompletedPage)", "Hauler Express", "AB-123-CD", "Marta Kowalska", "marta.kowalska@hauler.example");
        }

        [Fact]
        public void Job16_PrintOrderAndDeliveryNote_CallAndMailDriver()
        {
            LogInAtTerminal();
            NewDepartureToDriverSearch("CG00000305");
            TypeEntry(0, "AB-123-CD");
            Select("Piet");
            Answer("Yes");
            // The order number comes from the heading and is used for the note and the mail
            // subject.
            string order = Regex.Match(Screen, @"=== Shipping Order (\d+) ===").Groups[1].Value;
            Tap("<Print Order>");
            See("[printer] printed shippingorder.pdf");
            Tap("<Print Delivery Note>");
            See("[printer] printed deliverynote.pdf");
            Assert.Contains(order, File.ReadAllText(Path.Combine(OutputDirectory, "deliverynote.pdf"), Encoding.Latin1));
            Tap("<Call>");
            See("[device] phone dials +31 6 1111 2222");
            Tap("<Mail>");
            See("[device] e-mail to piet.jansen@hauler.example: \"Shipping Order " + order + "\"");
            // Mailing also leaves a PDF named after the order in the output folder.
            Assert.True(File.Exists(Path.Combine(OutputDirectory, "Shipping Order " + order + ".pdf")));

            // Without the back end no PDF comes: each print says so and the page stays usable.
            StopBackEnd();
            // Each print fails on its own, and the second tap still works after the first dialog
            // is closed.
            Tap("<Print Order>");
            See("Connection refused");
            Answer("OK");
            Tap("<Print Delivery Note>");
            See("Connection refused");
        }

        [Fact]
        public void Job17_CargoLookupDetailsAndHistory()
        {
            LogInAtTerminal();
            Run("tab Cargo");
            Tap("<Search cargo>");
            Run("scan NOPE");
            // An unknown barcode leaves a message rather than an empty cargo page.
            See("No Cargo matched barcode!");
            Run("scan CG00000303");
            See("=== Cargo 303 ===", "Zone:  |  B - Racks", "Tag:  |  CG00000303");
            Assert.True(Screen.IndexOf("8003  |  Zone Transfer") < Screen.IndexOf("8002  |  Entry"), "history newest first" + Tail());

            // A photo of the cargo whose upload can't reach the back end is told as failed.
            string photo = Path.Combine(DataDirectory, "cargo.png");
            // The same fixed image bytes as the package photo.
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            StopBackEnd();
            Tap("(icon camera)");
            Run("photo " + photo);
            See("[toast] Upload Failed");
        }

        [Fact]
        public void Job18_TransferCargoBetweenZones()
        {
            LogInAtTerminal();
            Run("tab Cargo");
            Tap("<Transfer cargo between zones>");
            // A zone label scanned before any cargo is refused.
            Run("scan StorageZone:13");
            See("Scanning zone identifier not supported in current context!");
            Answer("OK");
            Run("scan CG00000301");
            // The scanned cargo's row shows its current zone.
            Assert.Contains("A - Inbound", Row("CG00000301"));
            Run("scan StorageZone:13");
            // With cargo scanned, the zone label commits the transfer.
            See("Transaction completed! Transfered cargo to zone: C - Outbound");
            Answer("OK");
            // A lookup confirms the new zone and the new history entry.
            Tap("<Search cargo>");
            Run("scan CG00000301");
            See("Zone:  |  C - Outbound", "Zone Transfer");

            // A transfer whose commit, refresh and drop fail: each failure is shown, none blocks the page.
            Run("back");
            // Two steps back, then a new transfer with different cargo.
            Run("back");
            Tap("<Transfer cargo between zones>");
            Run("scan CG00000302");
            StopBackEnd();
            // The zone scan triggers the commit, which fails.
            Run("scan StorageZone:11");
            See("Connection refused");
            Answer("OK");
            Run("refresh");
            // The refresh error is shown as text on the page.
            See("EXCEPTION :");
            Run("back");
            Answer("Yes");
            // Dropping the transaction also fails, and says so.
            See("Failed deleting transaction.");
        }

        [Fact]
        public void Job19_InventoryAudit_PickAuditAndZone()
        {
            LogInAtTerminal();
            // Opens audit 801 from the audit list.
            OpenAudit801();
            See("Responsible Person:  |  Anna Novak", "A - Inbound  |  Draft", "C - Outbound  |  Completed");
            Select("C - Outbound");
            // A completed zone can't be audited again.
            See("Inventory audit on C - Outbound is already completed!");
            Answer("Ok");
            Select("A - Inbound");
            See("Do you want to begin inventory transaction on zone:", "A - Inbound ?");
            Answer("Yes");
            // A draft zone starts transaction 9101.
            See("=== Transaction 9101 ===", "<Complete zone audit>");
        }

        [Fact]
        public void Job20_InventoryAudit_ScanZoneCancelAndComplete()
        {
            LogInAtTerminal();
            OpenAudit801();
            Select("A - Inbound");
            Answer("Yes");
            Run("scan CG00000301");
            See("1 barcode");
            // Cancelling drops the transaction, so the zone stays Draft.
            Run("back");
            See("Are you sure you want to cancel the transaction?");
            Answer("Yes");
            See("A - Inbound  |  Draft");

            Select("B - Racks");
            Answer("Yes");
            Run("scan CG00000303");
            // Completing asks for confirmation, then the zone shows Completed after a refresh.
            Tap("<Complete zone audit>");
            See("Do you want to complete the transaction?");
            Answer("Yes");
            See("Transaction completed");
            Answer("OK");
            Run("refresh");
            See("B - Racks  |  Completed");

            // A zone label whose commit fails shows the failure on the scan page.
            Select("A - Inbound");
            // Starting again on the still-draft zone A.
            Answer("Yes");
            Run("scan CG00000301");
            StopBackEnd();
            // The zone label triggers a commit, which fails with the back end gone.
            Run("scan StorageZone:11");
            See("Connection refused");
        }

        [Fact]
        public void Job21_ScannerOnOffThroughStartSleepAndResume()
        {
            LogInAtTerminal();
            // The scanner notes are read from the screen each command returns.
            Assert.Contains("[scanner] on", Run("sleep"));
            Assert.Contains("[scanner] off", Run("resume"));
            Run("tab Cargo");
            // Opening the cargo search turns the scanner on.
            Assert.Contains("[scanner] on", Tap("<Search cargo>"));
            Run("sleep");
            // Resuming on a scanning page must not switch the scanner off.
            Assert.DoesNotContain("[scanner] off", Run("resume"));
            Run("scan CG00000302");
            See("=== Cargo 302 ===");

            // A restart with a manufacturer argument makes the host use a different reader.
            Start(manufacturer: "CipherLab");
            // The configuration note is expected in the output of the wait command.
            Assert.Contains("[scanner] CipherLab reader configured", Run("wait 4"));
            Assert.Contains("[scanner] CipherLab reader on", Run("sleep"));
            Assert.Contains("[scanner] CipherLab reader off", Run("resume"));
            Run("tab Cargo");
            Tap("<Search cargo>");
            Run("scan CG00000302");
            See("=== Cargo 302 ===");
        }

        [Fact]
        public void Job22_OfflineWithMockDataStore()
        {
            // In mock mode no back end server is started, yet the bookings and cargo still show.
            LogInAtTerminal(mock: true);
            See("IN-1001");
            Run("tab Cargo");
            Tap("<Search cargo>");
            Run("scan CG00000302");
            See("=== Cargo 302 ===", "Tag:  |  CG00000302");
        }

        /// <summary>Departing: a new departure of one cargo committed, which opens the truck search.</summary>
        private void NewDepartureToDriverSearch(string cargo)
        {
            Run("tab Orders");
            Run("tab Departing");
            Tap("<Create new departure>");
            Run("scan " + cargo);
            Tap("<Check Out>");
            Answer("Yes");
            // Closes the completion dialog.
            Answer("OK");
            See("=== Select a Vehicle ===");
        }

        private void OpenAudit801()
        {
            Run("tab Cargo");
            Tap("<Cargo inventory audit>");
            // The list must show audit 802 before 801 is selected.
            See("802  |  Spot check zone A");
            Select("801");
        }

        private static bool OnPath(string tool)
        {
            // Each PATH directory is checked for a file with exactly this name; no extension is
            // appended.
            return (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator).Any(d => File.Exists(Path.Combine(d, tool)));
        }

        private static void RunTool(string tool, string arguments)
        {
            using (var process = System.Diagnostics.Process.Start(tool, arguments))
            {
                // Waits so the rendered image exists before the photo command uses it.
                process.WaitForExit();
            }
        }
    }
}
