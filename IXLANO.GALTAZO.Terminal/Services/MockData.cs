using IXLANO.GALTAZO.Shipper.Globals.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IXLANO.GALTAZO.Terminal.Services
{
    /// <summary>
    /// The sample back-end data the MockDataStore works over. Load() reads the embedded
    /// MockDataStore.json; one instance may be shared by several stores (the back-end stand-in
    /// keeps one for all its sessions and serialises the calls itself).
    /// </summary>
    public class MockData
    {
        #region Constants

        /// <summary>
        /// Name of the embedded sample data file.
        /// </summary>
        public const string ResourceName = "IXLANO.GALTAZO.Terminal.Services.MockDataStore.json";

        /// <summary>
        /// The JSON writes its dates on and around this day; loading moves them by whole days
        /// so that this day becomes today (1999-12-31 is yesterday, 2000-01-02 tomorrow).
        /// </summary>
        public static readonly DateTime BaseDate = new DateTime(2000, 1, 1);

        #endregion Constants

        #region Data

        /// <summary>
        /// Users with plain passwords; a user's Id is also the person ID the transactions use.
        /// </summary>
        public List<User> Users { get; set; } = new List<User>();

        /// <summary>
        /// Session key (User.Token of a successful Authenticate) to user Id.
        /// </summary>
        public Dictionary<string, int> Sessions { get; set; } = new Dictionary<string, int>();

        public List<TerminalDetails> Terminals { get; set; } = new List<TerminalDetails>();

        public List<PackagingUnit> PackagingUnits { get; set; } = new List<PackagingUnit>();

        /// <summary>
        /// A booking's terminal is the terminal of its loading bay (TerminalBayResourceID).
        /// </summary>
        public List<TerminalBooking> Bookings { get; set; } = new List<TerminalBooking>();

        /// <summary>
        /// Arriving, departing and generated delivery orders together.
        /// </summary>
        public List<MockShippingOrder> ShippingOrders { get; set; } = new List<MockShippingOrder>();

        /// <summary>
        /// A cargo's barcode is its Tag.
        /// </summary>
        public List<Cargo> Cargos { get; set; } = new List<Cargo>();

        public List<MockTransaction> Transactions { get; set; } = new List<MockTransaction>();

        public List<TerminalTransactionScanLogEntryAttachment> Attachments { get; set; } = new List<TerminalTransactionScanLogEntryAttachment>();

        public List<MockDocument> Documents { get; set; } = new List<MockDocument>();

        /// <summary>
        /// Each zone of an audit is counted in its own transaction (InventoryAuditZoneInfo
        /// .TerminalTransactionID); the zone statuses are read from those transactions.
        /// </summary>
        public List<InventoryAudit> InventoryAudits { get; set; } = new List<InventoryAudit>();

        public List<MockTruck> Trucks { get; set; } = new List<MockTruck>();

        /// <summary>
        /// Drivers, with the contact details the order papers show.
        /// </summary>
        public List<MockPerson> Persons { get; set; } = new List<MockPerson>();

        public List<TrackLogCreateRequest> TrackLogs { get; set; } = new List<TrackLogCreateRequest>();

        /// <summary>
        /// The last ID handed out; every new record takes the next one.
        /// </summary>
        public int LastID { get; set; }

        #endregion Data

        #region Methods

        /// <summary>
        /// A fresh copy of the embedded sample data, dates moved into today's window.
        /// </summary>
        public static MockData Load()
        {
            using (Stream stream = typeof(MockData).Assembly.GetManifestResourceStream(ResourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Converters.Add(new ShiftDateConverter(DateTime.Today - BaseDate));
                return JsonConvert.DeserializeObject<MockData>(reader.ReadToEnd(), settings);
            }
        }

        public int NewID()
        {
            return ++LastID;
        }

        /// <summary>
        /// The user of a session key, or null when the key is unknown.
        /// </summary>
        public User GetSessionUser(string sessionKey)
        {
            if (string.IsNullOrEmpty(sessionKey) || !Sessions.TryGetValue(sessionKey, out int userID))
            {
                return null;
            }
            return Users.FirstOrDefault(x => x.Id == userID);
        }

        #endregion Methods

        /// <summary>
        /// Moves every date read from the JSON by the same span; DateTime.MinValue ("not set")
        /// stays.
        /// </summary>
        private class ShiftDateConverter : JsonConverter
        {
            private readonly TimeSpan m_Shift;

            public ShiftDateConverter(TimeSpan shift)
            {
                m_Shift = shift;
            }

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                DateTime value = reader.Value is DateTime date ? date : DateTime.Parse((string)reader.Value, System.Globalization.CultureInfo.InvariantCulture);
                return value == DateTime.MinValue ? value : value.Add(m_Shift);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// A shipping order as the back end keeps it: the terminal order plus its terminal, company,
    /// booking and driver contact.
    /// </summary>
    public class MockShippingOrder : TerminalShippingOrder
    {
        public int TerminalID { get; set; }
        public int CompanyID { get; set; }
        public string Company { get; set; } = string.Empty;
        /// <summary>
        /// The booking (resource allocation) the order is loaded or unloaded on; 0 for none.
        /// </summary>
        public int BookingID { get; set; }
        public string DriverPersonEMail { get; set; } = string.Empty;
        public string DriverPersonMobile { get; set; } = string.Empty;
        /// <summary>
        /// For a generated delivery order: the departure order it was made from.
        /// </summary>
        public int DepartureShippingOrderID { get; set; }
    }

    /// <summary>
    /// A terminal transaction plus the persons working on it (the responsible person first).
    /// </summary>
    public class MockTransaction : TerminalTransaction
    {
        public List<int> PersonIDs { get; set; } = new List<int>();
        public DateTime CreatedDateTime { get; set; }
    }

    public class MockDocument
    {
        public int ID { get; set; }
        public int CargoID { get; set; }
        public string DocumentName { get; set; } = string.Empty;
        public List<DocumentAttachment> DocumentAttachments { get; set; } = new List<DocumentAttachment>();
    }

    /// <summary>
    /// A truck; ActiveDrivers is filled from DriverPersonIDs when it is answered.
    /// </summary>
    public class MockTruck : SearchVehicleResponse
    {
        public List<int> DriverPersonIDs { get; set; } = new List<int>();
    }

    public class MockPerson : Person
    {
        public string EMail { get; set; } = string.Empty;
        public string Mobile { get; set; } = string.Empty;
    }
}
