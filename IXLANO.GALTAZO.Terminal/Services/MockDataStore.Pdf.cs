/*
 * Produces the documents that MockDataStore returns instead of server PDFs. Each Build method
 * turns a cargo or a shipping order into text lines, with one list per page. WritePdf lays those
 * lines out and serialises the objects with a byte-exact cross-reference table. Terminal and zone
 * names come from the other lookups of MockDataStore. Numbers and dates use the invariant culture,
 * so the output does not depend on the device language.
 */
using IXLANO.GALTAZO.Shipper.Globals.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace IXLANO.GALTAZO.Terminal.Services
{
    /// <summary>
    /// The papers the back end prints: cargo label, shipping order and delivery notes, as small
    /// PDF 1.4 files of Helvetica text lines made from the data.
    /// </summary>
    public partial class MockDataStore
    {
        #region Papers

        /// <summary>
        /// A6 label whose barcode line is what the printed label is scanned by.
        /// </summary>
        private byte[] BuildCargoLabelPdf(Cargo cargo)
        {
            // List order is print order; the first entry becomes the bold title and the empty
            // string leaves a blank line.
            List<string> lines = new List<string>
            {
                "CARGO LABEL",
                string.Empty,
                "Barcode: " + cargo.Tag,
                string.Format(CultureInfo.InvariantCulture, "Cargo: {0}", cargo.ID),
                "Terminal: " + GetTerminalName(cargo.TerminalID),
                "Zone: " + GetZoneName(cargo.TerminalID, cargo.TerminalStorageZoneID),
                "Goods: " + cargo.GoodsDescription,
                string.Format(CultureInfo.InvariantCulture, "Packages: {0} {1}", cargo.NrOfPackages, cargo.PackagingUnit),
                string.Format(CultureInfo.InvariantCulture, "Gross weight: {0} kg", cargo.GrossWeightKG),
                string.Format(CultureInfo.InvariantCulture, "Volume: {0} m3, {1} ldm", cargo.VolumeCBM, cargo.VolumeLDM),
                "Created: " + cargo.CreatedDateTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)
            };
            // Only cargo created inside a terminal transaction, meaning one with a positive ID,
            // gets the transaction line.
            if (cargo.CreatedInTerminalTransactionID > 0)
            {
                lines.Add(string.Format(CultureInfo.InvariantCulture, "Transaction: {0}", cargo.CreatedInTerminalTransactionID));
            }
            // 298 × 420 points is A6 portrait at 72 points per inch; the width under 400 makes
            // WritePdf choose the 10-point font.
            return WritePdf(298, 420, new List<List<string>> { lines });
        }

        private byte[] BuildShippingOrderPdf(MockShippingOrder order)
        {
            List<string> lines = new List<string>
            {
                string.Format(CultureInfo.InvariantCulture, "SHIPPING ORDER {0}", order.ID),
                string.Empty,
                "Reference: " + order.Reference,
                "Category: " + order.ShippingOrderCategory,
                "Status: " + order.ShippingOrderStatus,
                "Created: " + order.CreationDateAndTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
                "Terminal: " + GetTerminalName(order.TerminalID),
                "Company: " + order.Company,
                "Vehicle: " + order.Truck + (string.IsNullOrEmpty(order.Trailer) ? string.Empty : " / " + order.Trailer),
                "Driver: " + order.DriverPersonFullName + " " + order.DriverPersonMobile + " " + order.DriverPersonEMail,
                "Responsible: " + order.ResponsiblePersonFullName,
                "Instructions: " + order.Instructions,
                string.Empty,
                "SHIPMENTS"
            };
            // Each shipment takes three lines: its figures, then consignor and consignee, then its
            // package barcodes joined with commas.
            foreach (ShippingOrderShipment shipment in order.ShippingOrderShipments)
            {
                ShipmentDetails details = shipment.ShipmentDetails;
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2} pcs  {3} kg  {4} m3  {5} ldm", shipment.ShipmentID, details.Goods, details.NrOfPackages, details.GrossWeight, details.CBM, details.LDM));
                lines.Add("    From: " + details.ConsignorAddress.CompanyName + "   To: " + details.ConsigneeAddress.CompanyName);
                lines.Add("    Barcodes: " + string.Join(", ", shipment.ShipmentPackages.Select(x => x.Tag)));
            }
            // A placeholder line keeps the SHIPMENTS heading from standing alone.
            if (order.ShippingOrderShipments.Count == 0)
            {
                lines.Add("(no shipments)");
            }
            // 595 × 842 points is A4 portrait, so the body text is 11 points.
            return WritePdf(595, 842, new List<List<string>> { lines });
        }

        /// <summary>
        /// One page per shipment, with room for the signatures.
        /// </summary>
        private byte[] BuildDeliveryNotesPdf(MockShippingOrder order)
        {
            List<List<string>> pages = new List<List<string>>();
            // Every shipment gets its own page list, and each one becomes one PDF page.
            foreach (ShippingOrderShipment shipment in order.ShippingOrderShipments)
            {
                ShipmentDetails details = shipment.ShipmentDetails;
                // The date line is the device's current date when the file is generated, not a
                // date taken from the order.
                pages.Add(new List<string>
                {
                    string.Format(CultureInfo.InvariantCulture, "DELIVERY NOTE - SHIPMENT {0}", shipment.ShipmentID),
                    string.Empty,
                    string.Format(CultureInfo.InvariantCulture, "Shipping order: {0} ({1})", order.ID, order.Reference),
                    "Date: " + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    "Carrier: " + order.Company,
                    "Vehicle: " + order.Truck + (string.IsNullOrEmpty(order.Trailer) ? string.Empty : " / " + order.Trailer),
                    "Driver: " + order.DriverPersonFullName,
                    "Consignor: " + details.ConsignorAddress.CompanyName,
                    "Consignee: " + details.ConsigneeAddress.CompanyName,
                    "Goods: " + details.Goods,
                    string.Format(CultureInfo.InvariantCulture, "Packages: {0} {1}", details.NrOfPackages, details.PackagingUnit),
                    string.Format(CultureInfo.InvariantCulture, "Gross weight: {0} kg   Volume: {1} m3   {2} ldm", details.GrossWeight, details.CBM, details.LDM),
                    "Barcodes: " + string.Join(", ", shipment.ShipmentPackages.Select(x => x.Tag)),
                    string.Empty,
                    string.Empty,
                    "Received in good order:  ______________________   Date: __________",
                    string.Empty,
                    "Driver:  ______________________"
                });
            }
            // With no shipments, one placeholder page is added so that the document always has at
            // least one page.
            if (pages.Count == 0)
            {
                pages.Add(new List<string> { string.Format(CultureInfo.InvariantCulture, "DELIVERY NOTE - SHIPPING ORDER {0}", order.ID), string.Empty, "(no shipments)" });
            }
            return WritePdf(595, 842, pages);
        }

        #endregion Papers

        #region PDF writer

        /// <summary>
        /// Writes the pages (width and height in points) as text lines from the top left; the
        /// first line of a page is its title in bold. Characters outside Latin-1 print as '?'.
        /// </summary>
        private static byte[] WritePdf(double width, double height, List<List<string>> pages)
        {
            // Objects: 1 catalog, 2 page tree, 3 and 4 fonts, then a page and its contents per page.
            List<string> objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((page, i) => string.Format(CultureInfo.InvariantCulture, "{0} 0 R", 5 + 2 * i))) + "] /Count " + pages.Count.ToString(CultureInfo.InvariantCulture) + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>"
            };
            // Pages narrower than 400 points get 10-point body text and wider ones 11; titles are
            // 3 points larger and the leading is size plus 5, which gives 15 on A6 and 16 on A4.
            int fontSize = width < 400 ? 10 : 11;
            foreach (List<string> lines in pages)
            {
                StringBuilder content = new StringBuilder();
                // Text starts 36 points from the left and 48 below the top edge, because PDF y
                // counts up from the bottom: on A4 that is y = 794 (842 − 48). Each line is drawn
                // with Tj, and T* then moves down by the leading.
                content.AppendFormat(CultureInfo.InvariantCulture, "BT\n/F2 {0} Tf\n{1} TL\n36 {2} Td\n", fontSize + 3, fontSize + 5, height - 48);
                for (int i = 0; i < lines.Count; i++)
                {
                    if (i == 1)
                    {
                        content.AppendFormat(CultureInfo.InvariantCulture, "/F1 {0} Tf\n", fontSize);
                    }
                    content.Append('(').Append(EscapePdfText(lines[i])).Append(") Tj T*\n");
                }
                content.Append("ET");

                // After the four fixed objects, page i is object 5 + 2i and its content stream is
                // 6 + 2i, which matches the Kids references built above. The first page is object
                // 5 and its contents are object 6.
                int pageObjectNumber = objects.Count + 1;
                objects.Add(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>", width, height, pageObjectNumber + 1));
                // /Length must be the stream's byte count as written; Latin1Bytes emits exactly
                // one byte per character, so a content of 120 characters gives /Length 120.
                objects.Add(string.Format(CultureInfo.InvariantCulture, "<< /Length {0} >>\nstream\n{1}\nendstream", Latin1Bytes(content.ToString()).Length, content));
            }

            using (MemoryStream pdf = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                WritePdfText(pdf, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    // The offset is taken before each object is written because the xref table
                    // must hold exact byte positions; this stays correct only as long as every
                    // write goes through WritePdfText.
                    offsets.Add(pdf.Position);
                    WritePdfText(pdf, string.Format(CultureInfo.InvariantCulture, "{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]));
                }

                long xref = pdf.Position;
                StringBuilder trailer = new StringBuilder();
                // Entry 0 is the required free-list head, so the table has one entry more than
                // there are objects: a one-page file has 4 fixed objects, a page and its contents,
                // which makes 7 entries.
                trailer.AppendFormat(CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
                foreach (long offset in offsets)
                {
                    // Each entry is exactly 20 bytes: a 10-digit offset, a space, a 5-digit
                    // generation, a space, "n", a space and a newline, the same width as the free
                    // entry.
                    trailer.AppendFormat(CultureInfo.InvariantCulture, "{0:D10} 00000 n \n", offset);
                }
                // startxref gives the offset of the "xref" keyword, recorded before the trailer
                // text was built.
                trailer.AppendFormat(CultureInfo.InvariantCulture, "trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
                WritePdfText(pdf, trailer.ToString());
                return pdf.ToArray();
            }
        }

        private static string EscapePdfText(string text)
        {
            StringBuilder escaped = new StringBuilder();
            // Backslash and parentheses are escaped because they delimit PDF literal strings.
            // Characters below space, tabs and newlines included, are dropped, and null prints as
            // nothing.
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '(' || c == ')')
                {
                    escaped.Append('\\').Append(c);
                }
                else if (c >= ' ')
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        private static byte[] Latin1Bytes(string text)
        {
            // Characters up to U+00FF become their own byte value, and anything above becomes '?',
            // so a string always gives exactly one byte per character.
            return text.Select(c => c <= '\u00FF' ? (byte)c : (byte)'?').ToArray();
        }

        private static void WritePdfText(Stream stream, string text)
        {
            byte[] bytes = Latin1Bytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        #endregion PDF writer
    }
}
