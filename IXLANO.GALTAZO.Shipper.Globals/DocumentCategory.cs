using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Shipper.Globals
{
    /// <summary>
    /// Represents the DocumentCategory Values
    /// </summary>
    public enum DocumentCategory
    {
        /// <summary>
        /// Unknown value default. Must be set before saving a Document Category.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// None
        /// </summary>
        None = 1,
        /// <summary>
        /// System
        /// </summary>
        System = 100,
        /// <summary>
        /// Shipments
        /// </summary>
        Shipments = 101,
        /// <summary>
        /// Projects
        /// </summary>
        Projects = 102,
        /// <summary>
        /// Sales Orders. When you create Sales Orders in to the system and document attachments these would be accessible here.
        /// </summary>
        SalesOrders = 103,
        /// <summary>
        /// Expense Invoices
        /// </summary>
        ExpenseInvoices = 104,
        /// <summary>
        /// Shipping Orders
        /// </summary>
        ShippingOrders = 105,
        /// <summary>
        /// Diagnostics category bellongs to document attachments in Shipment Diagnostics.
        /// </summary>
        Diagnostics = 106,
        /// <summary>
        /// Tasks. Task documents would be visible here.
        /// </summary>
        Tasks = 107,
        /// <summary>
        /// Other
        /// </summary>
        Other = 108,
        /// <summary>
        /// Insurance
        /// </summary>
        Insurance = 109,
        /// <summary>
        /// Price Request
        /// </summary>
        PriceRequest = 110,
        /// <summary>
        /// Invoice
        /// </summary>
        Invoice = 111,
        /// <summary>
        /// Price List
        /// </summary>
        PriceList = 112,
        /// <summary>
        /// Customs Declaration
        /// </summary>
        CustomsDeclaration = 113,
        /// <summary>
        /// Incoming
        /// </summary>
        Incoming = 114,
        /// <summary>
        /// Invoice Attachments
        /// </summary>
        InvoiceAttachments = 115,
        /// <summary>
        /// Cargo
        /// </summary>
        Cargo = 116
    }
}
