/*
 * Holds the full record of one shipment: parties, five addresses, loading and delivery times,
 * goods and packaging measures, temperature limits, references and audit fields. The members are
 * plain auto-properties with no validation or cross-checks. Nothing here keeps, for example, the
 * loading time before the delivery time or MinTemp at or below MaxTemp. The parameterless
 * constructor gives every new instance non-null strings, five separate Address objects, a fresh
 * GUID, and timestamps taken at the moment of construction.
 */
using System;
using System.Runtime.Serialization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class ShipmentDetails
    {
        #region Data members
        [DataMember] public int ID { get; set; }
        [DataMember] public int ShipperCompanyID { get; set; }
        [DataMember] public int DebtorCompanyID { get; set; }
        [DataMember] public int SalesOrderID { get; set; }
        [DataMember] public int DefaultTrafficLineID { get; set; }
        [DataMember] public DateTime DttmCreated { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public Address LoadingAddress { get; set; }
        [DataMember] public Address DeliveryAddress { get; set; }
        [DataMember] public Address ConsignorAddress { get; set; }
        [DataMember] public Address ConsigneeAddress { get; set; }
        [DataMember] public Address NotifyAddress { get; set; }
        [DataMember] public TemperatureControlMode TemperatureControl { get; set; }
        /// <summary>
        /// ConsignorSame and ConsigneeSame are stored on their own. Setting either one changes no
        /// Address property, and no address is copied or kept in step here.
        /// </summary>
        [DataMember] public bool ConsignorSame { get; set; }
        [DataMember] public bool ConsigneeSame { get; set; }
        [DataMember] public TimeCategory LoadingTimeCategory { get; set; }
        [DataMember] public DateTime DttmLoadingTime { get; set; }
        [DataMember] public TimeCategory DeliveryTimeCategory { get; set; }
        [DataMember] public string LoadingReference { get; set; }
        [DataMember] public DateTime DttmDeliveryTime { get; set; }
        [DataMember] public string UnloadingReference { get; set; }
        [DataMember] public string Instructions { get; set; }
        [DataMember] public string InternalNotes { get; set; }
        [DataMember] public string Comments { get; set; }
        [DataMember] public string Goods { get; set; }
        [DataMember] public int IncotermId { get; set; }
        [DataMember] public string IncotermsLocation { get; set; }
        [DataMember] public string Reference { get; set; }
        [DataMember] public int NrOfPackages { get; set; }
        [DataMember] public int PackagingUnitId { get; set; }
        [DataMember] public string PackagingUnit { get; set; }
        [DataMember] public double GrossWeight { get; set; }
        [DataMember] public double CBM { get; set; }
        [DataMember] public double LDM { get; set; }
        [DataMember] public int ContainerTypeID { get; set; }
        [DataMember] public string Marks { get; set; }
        [DataMember] public string Seal { get; set; }
        [DataMember] public string PackagingNotes { get; set; }
        /// <summary>
        /// GoodsValue is decimal while weights and volumes are double, so summing money values
        /// stays exact in base 10 and does not pick up binary rounding.
        /// </summary>
        [DataMember] public decimal GoodsValue { get; set; }
        [DataMember] public int CurrencyID { get; set; }
        [DataMember] public double MinTemp { get; set; }
        [DataMember] public double MaxTemp { get; set; }
        [DataMember] public int RemoteDataSourceID { get; set; }
        [DataMember] public string RemoteIdentifier { get; set; }
        [DataMember] public int ResponsiblePersonID { get; set; }
        [DataMember] public string Tag { get; set; }
        [DataMember] public int LoadingTerminalID { get; set; }
        [DataMember] public int DeliveryTerminalID { get; set; }
        [DataMember] public ShipmentStatus ShipmentStatus { get; set; }
        [DataMember] public int ProjectID { get; set; }
        [DataMember] public int DistributorCompanyID { get; set; }
        [DataMember] public string DistributionNotes { get; set; }
        [DataMember] public int PriceOfferLanguageID { get; set; }
        [DataMember] public int PriceOfferCurrencyID { get; set; }
        [DataMember] public int CreatedByPersonID { get; set; }
        [DataMember] public DateTime dttmLastSaved { get; set; }
        [DataMember] public int LastSavedByPersonID { get; set; }
        [DataMember] public string OrderConfirmationText { get; set; }
        [DataMember] public int ChargeableWeightPolicyID { get; set; }
        [DataMember] public DateTime dttmStatusChangedUTC { get; set; }
        [DataMember] public string RemoteShippingOrderIdentifier { get; set; }
        [DataMember] public int GeneratedFromGaltazoNetMessageID { get; set; }
        [DataMember] public Guid GUID { get; set; }
        [DataMember] public int ShipmentCategoryID { get; set; }
        [DataMember] public int TypeOfFreightID { get; set; }
        [DataMember] public DateTime dttmLoadingWindowEnd { get; set; }
        [DataMember] public DateTime dttmDeliveryWindowStart { get; set; }
        [DataMember] public int LoadingViaTerminalID { get; set; }
        [DataMember] public int DeliveryViaTerminalID { get; set; }
        [DataMember] public int DeliveryDiscrepancyClassID { get; set; }
        [DataMember] public string DeliveryDiscrepancyDescription { get; set; }
        [DataMember] public string LoadingAddressRemoteIdentifier { get; set; }
        [DataMember] public string DeliveryAddressRemoteIdentifier { get; set; }
        [DataMember] public bool isOverrideSalesOrderDebtorCompany { get; set; }
        [DataMember] public ScanMatchStatus ScanStatus { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Most reference IDs start at 1 while ID starts at 0. NrOfPackages, LoadingTerminalID and
        /// DeliveryTerminalID are not assigned below and keep the int default 0, unlike
        /// LoadingViaTerminalID and DeliveryViaTerminalID, which get 1.
        /// </summary>
        public ShipmentDetails()
        {
            ID = 0;
            ShipperCompanyID = 1;
            DebtorCompanyID = 1;
            SalesOrderID = 1;
            DefaultTrafficLineID = 1;

            Description = string.Empty;
            // Each of the five Address properties gets its own instance. Changing a field of
            // LoadingAddress therefore never changes DeliveryAddress, ConsignorAddress,
            // ConsigneeAddress or NotifyAddress.
            LoadingAddress = new Address();
            DeliveryAddress = new Address();
            ConsignorAddress = new Address();
            ConsigneeAddress = new Address();
            NotifyAddress = new Address();
            TemperatureControl = TemperatureControlMode.None;
            ConsignorSame = true;
            ConsigneeSame = true;
            LoadingTimeCategory = TimeCategory.FixedTime;
            // Each DateTime.Now call in this constructor is a separate read of local time. The
            // loading, delivery, created and last-saved stamps can therefore differ from one
            // another by a few ticks.
            DttmLoadingTime = DateTime.Now;
            LoadingReference = string.Empty;
            DeliveryTimeCategory = TimeCategory.FixedTime;
            // Delivery defaults to exactly one day after construction in local time: an instance
            // built at 14:30 gets a delivery time of 14:30 on the following day.
            DttmDeliveryTime = DateTime.Now.AddDays(1);
            UnloadingReference = string.Empty;
            Instructions = string.Empty;
            Reference = string.Empty;
            Goods = string.Empty;
            IncotermId = 1;
            IncotermsLocation = string.Empty;
            PackagingUnitId = 1;
            // PackagingUnitId and the PackagingUnit text are set independently. The text starts
            // empty here, whereas ShipmentPackage starts with "pcs", and nothing derives the text
            // from the ID.
            PackagingUnit = string.Empty;
            GrossWeight = 0;
            CBM = 0;
            LDM = 0;
            ContainerTypeID = 1;
            Marks = string.Empty;
            Seal = string.Empty;
            PackagingNotes = string.Empty;
            GoodsValue = 0;
            CurrencyID = 1;
            InternalNotes = string.Empty;
            Comments = string.Empty;
            RemoteDataSourceID = 1;
            RemoteIdentifier = string.Empty;
            ResponsiblePersonID = 1;
            Tag = string.Empty;
            ShipmentStatus = ShipmentStatus.New;
            // Both temperature limits start at 0 together with TemperatureControl None.
            MinTemp = 0;
            MaxTemp = 0;
            ProjectID = 1;
            DistributorCompanyID = 1;
            DistributionNotes = string.Empty;
            PriceOfferLanguageID = 1;
            PriceOfferCurrencyID = 1;
            DttmCreated = DateTime.Now;
            CreatedByPersonID = 1;
            dttmLastSaved = DateTime.Now;
            LastSavedByPersonID = 1;
            OrderConfirmationText = string.Empty;
            // The property stores the enum's numeric code, so the enum is cast to int here, and a
            // reader needs the opposite cast to get the enum back.
            ChargeableWeightPolicyID = (int)ChargeableWeightPolicy.Default;
            // Unlike the other timestamps, this one comes from DateTime.UtcNow. Comparing it with
            // DttmCreated or dttmLastSaved needs a time zone conversion first.
            dttmStatusChangedUTC = DateTime.UtcNow;
            RemoteShippingOrderIdentifier = string.Empty;
            GeneratedFromGaltazoNetMessageID = 1;
            // Guid.NewGuid gives each constructed instance its own value, so two otherwise default
            // ShipmentDetails objects never share a GUID.
            GUID = Guid.NewGuid();
            // The category is stored as an int code taken from ShipmentCategory.NotDetermined, in
            // the same way as ChargeableWeightPolicyID above.
            ShipmentCategoryID = (int)ShipmentCategory.NotDetermined;
            TypeOfFreightID = 1;
            // Both window bounds start at DateTime.MinValue, while the fixed loading and delivery
            // times get current values. A default window bound can therefore be recognised by
            // comparing it with DateTime.MinValue.
            dttmLoadingWindowEnd = DateTime.MinValue;
            dttmDeliveryWindowStart = DateTime.MinValue;
            LoadingViaTerminalID = 1;
            DeliveryViaTerminalID = 1;
            DeliveryDiscrepancyClassID = 1;
            DeliveryDiscrepancyDescription = string.Empty;
            LoadingAddressRemoteIdentifier = string.Empty;
            DeliveryAddressRemoteIdentifier = string.Empty;
            isOverrideSalesOrderDebtorCompany = false;
            ScanStatus = ScanMatchStatus.None;
        }
        #endregion
    }
}
