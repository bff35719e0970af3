using System.Collections.Generic;
using System.Linq;
using IXLANO.GALTAZO.Shipper.Globals;
using IXLANO.GALTAZO.Shipper.Globals.Models;
using TerminalStorageZone = IXLANO.GALTAZO.Shipper.Globals.Models.TerminalStorageZone;
using IXLANO.GALTAZO.Terminal.Services;
using Xunit;

namespace IXLANO.GALTAZO.Terminal.Tests
{
    /// <summary>
    /// The preference rules of GlobalState that log-in, re-login, log-out, the terminal choice and
    /// the scanner pages rest on. A second GlobalState reads what the first stored, as the app
    /// does after a restart.
    /// </summary>
    public class GlobalStateTests : TestDevice
    {
        [Fact]
        public void CurrentUser_PersistsCredentialsForReLogin_ClearCurrentUserLogsOut()
        {
            GlobalState state = new GlobalState();
            // Setting CurrentUser alone stores the username, the password and the token that a
            // re-login needs.
            state.CurrentUser = new User { Username = "anna", Password = "anna123", Token = "key-1" };
            state.IsUserLoggedIn = true;

            GlobalState restarted = new GlobalState();
            Assert.Equal("anna", restarted.APIUserName);
            Assert.Equal("anna123", restarted.APIPassword);
            // The password is kept in secure storage, never in the plain preferences.
            Assert.Equal(string.Empty, Xamarin.Essentials.Preferences.Get("APIPassword", string.Empty));
            Assert.Equal("key-1", restarted.APISessionKey);
            Assert.True(restarted.IsUserLoggedIn);

            // The password is not checked after this call; the user, the logged-in flag, the
            // username and the session key are.
            state.ClearCurrentUser();

            Assert.Null(state.CurrentUser);
            Assert.False(state.IsUserLoggedIn);
            Assert.True(string.IsNullOrEmpty(state.APIUserName));
            Assert.True(string.IsNullOrEmpty(state.APISessionKey));
        }

        [Fact]
        public void IsUserLoggedIn_IsFalseWithoutSessionKey()
        {
            GlobalState state = new GlobalState();
            state.IsUserLoggedIn = true;

            // The failed re-login clears the key only.
            state.APISessionKey = "";

            // The flag was set to true, yet it reads false once the key is empty, so the getter
            // also requires a session key.
            Assert.False(state.IsUserLoggedIn);
        }

        [Fact]
        public void CurrentTerminal_DefaultsToNone_ClearSetsZeroAndKeepsZones()
        {
            GlobalState state = new GlobalState();
            // Before any terminal is chosen, the ID is 1 and the name is "(none)"; clearing gives
            // 0 and an empty name instead, not these defaults.
            Assert.Equal(1, state.CurrentTerminalID);
            Assert.Equal("(none)", state.CurrentTerminalName);

            state.CurrentTerminalID = 2;
            state.CurrentTerminalName = "North Terminal";
            state.CurrentTerminalStorageZones = new List<TerminalStorageZone> { new TerminalStorageZone { ID = 11, Name = "A - Inbound" } };
            state.ClearCurrentTerminal();

            Assert.Equal(0, state.CurrentTerminalID);
            Assert.Equal(string.Empty, state.CurrentTerminalName);
            // ClearCurrentTerminal leaves the stored zones alone.
            Assert.Single(state.CurrentTerminalStorageZones);
        }

        [Fact]
        public void ZonesAndBays_RoundTripThroughJson_ReturnedListIsACopy()
        {
            GlobalState state = new GlobalState();
            Assert.Empty(state.CurrentTerminalStorageZones);
            Assert.Empty(state.CurrentTerminalLoadingBays);

            state.CurrentTerminalStorageZones = new List<TerminalStorageZone>
            {
                new TerminalStorageZone { ID = 11, TerminalID = 2, Name = "A - Inbound" },
                new TerminalStorageZone { ID = 12, TerminalID = 2, Name = "B - Racks" }
            };
            state.CurrentTerminalLoadingBays = new List<TerminalLoadingBay> { new TerminalLoadingBay { ID = 31, TerminalID = 2, Name = "Bay 1" } };
            // Clearing the list the getter returned does not touch the stored zones, because each
            // read builds a new list from the stored JSON.
            state.CurrentTerminalStorageZones.Clear();

            GlobalState restarted = new GlobalState();
            // IDs, names and their order come back exactly as stored.
            Assert.Equal(new[] { "11 A - Inbound", "12 B - Racks" }, restarted.CurrentTerminalStorageZones.Select(x => x.ID + " " + x.Name));
            Assert.Equal("Bay 1", restarted.CurrentTerminalLoadingBays.Single(x => x.ID == 31).Name);
        }

        [Fact]
        public void ScannerMode_DefaultsToManualEntry_CameraAndManualAreOpposites()
        {
            GlobalState state = new GlobalState();
            Assert.Equal(ScannerMode.ManualEntry, state.ScannerMode);
            Assert.True(state.IsManualEntry);
            Assert.False(state.IsCameraVisible);

            state.IsManualEntry = false;

            // Setting IsManualEntry to false stores Camera, which a new instance reads;
            // IsCameraVisible is simply the opposite of IsManualEntry.
            Assert.Equal(ScannerMode.Camera, new GlobalState().ScannerMode);
            Assert.True(state.IsCameraVisible);

            state.IsCameraVisible = false;

            // Setting IsCameraVisible false switches the mode back to manual entry.
            Assert.True(state.IsManualEntry);
        }

        [Fact]
        public void IsCipherLabDevice_OnlyForTheExactManufacturer()
        {
            GlobalState state = new GlobalState();
            state.DeviceManufacturer = "CipherLab";
            Assert.True(state.IsCipherLabDevice());

            state.DeviceManufacturer = "Zebra Technologies";
            Assert.False(state.IsCipherLabDevice());
        }
    }
}
