/*
 * Categories of journal entries, numbered in blocks: 10 and 11 for logins, 50 to 55 for system
 * events, 100 to 123 for status downgrades and for blocking, lock, document and move events, and
 * 199 to 223 for SMS, e-mail, network messages, mailbox, gateway and sync logs, approvals, company
 * checks and driver activity. The default 0 is None, not an Unknown member.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    public enum JournalEntryCategory
    {
        None = 0,
        LoginToGALTAZO = 10,
        LogintoGALTAZOExtranet = 11,
        DatabaseUpdatesApplied = 50,
        SystemException = 51,
        ConfigurationAccessCodeRequested = 52,
        SystemLog = 53,
        OnlineHelpAccessed = 54,
        ObjectSaved = 55,
        ShipmentCODCleared = 100,
        ShipmentBlockingReleased = 101,
        InvoiceStatusDowngraded = 102,
        ExpenseInvoiceStatusDowngraded = 103,
        ShipmentBlocked = 104,
        CompanyBlocked = 105,
        CompanyBlockingReleased = 106,
        DocumentCheckedOut = 107,
        DocumentCheckedIn = 108,
        DocumentAttachmentOpened = 109,
        ShipmentMovedToProject = 110,
        SalesOrderStatusDowngraded = 111,
        ProjectStatusDowngraded = 112,
        ShippingOrderStatusDowngraded = 113,
        ShipmentMovedToSalesOrder = 114,
        ShipmentRemovedFromProject = 115,
        ShipmentStatusDowngraded = 116,        
        ProjectLocked = 117, 
        ProjectLockCleared = 118,
		ServerConnectionRemoved = 119,
        SalesOrderPrepaymentStatusChanged = 120,
        SalesOrderAutoBillingModeChanged = 121,
        SalesOrderAutoBillingStatusChanged = 122, 
        SalesOrderMerge = 123,

        /// <summary>
        /// Each member carries an explicit number, so a new member needs a number not used yet, and
        /// renumbering a member changes what any value already stored as that number means.
        /// </summary>
        SMSSent = 199, 
        EMailSent = 200,
        GaltazoNetMessageSent = 201,
		GaltazoNetMessageProcessed = 202,
		GaltazoNetMessageReceived = 203,
		ExtranetMessage = 204,
        GaltazoMailboxException = 205,
		GaltazoMailbox = 206,
        GaltazoNetException = 207,
		ShippingOrderPriceRequestAccepted = 208,
        GaltazoNetLog = 209, 
        PODSyncLog = 210,
        TrackLogSyncLog = 211,
        AccountingDataExchangeLog = 212,
        GaltazoNetGateway = 213,
        GaltazoNetMessageRejected = 214,        
        InvoiceApproved = 215,
        InvoiceMarkedAsExportedManually = 216,
        ExpenseInvoiceApproved = 217,
        ExpenseInvoiceMarkedAsExportedManually = 218, 
        ProjectCompleted = 219,
        CompanyVATNumberValidation = 220,
        CompanyCreditLimitUpdated = 221,
        DriverActivity = 223, 
    }
}
