/*
 * Shorter form of an invoice without currency rate or signer; with no constructor, its strings
 * start null and its dates at DateTime.MinValue.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class InvoiceInfo
    {
        public int Id { get; set; }
        public int InvoiceNr { get; set; }
        public DateTime Date { get; set; }
        public DateTime PaymentDeadline { get; set; }
        public string Reference { get; set; }
        public string Currency { get; set; }
        public decimal TotalSum { get; set; }
    }
}
