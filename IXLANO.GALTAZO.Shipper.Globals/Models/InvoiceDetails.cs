/*
 * Carries an invoice's number, dates, reference, currency with its rate and rate date, total and
 * signer. There is no constructor, so strings start null and dates at DateTime.MinValue.
 */
using System;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class InvoiceDetails
    {
        public int Id { get; set; }
        public int InvoiceNr { get; set; }
        public DateTime Date { get; set; }
        public DateTime PaymentDeadline { get; set; }
        public string Reference { get; set; }
        public string Currency { get; set; }
        public double CurrencyRate { get; set; }
        public DateTime CurrencyDate { get; set; }
        public decimal TotalSum { get; set; }
        public string SignedByPerson { get; set; }
    }
}
