/*
 * Holds a postal address with contact details and renders it as text in three layouts: a single
 * comma-separated line (used by ToString and DisplayString), a multiline block, and a multiline
 * invoice block with VAT and registration numbers. The instance members pass the stored values
 * into the static formatters, which skip blank parts so no stray separators appear. Equals and
 * GetHashCode use the same seven fields, so two addresses that differ only in Country,
 * CountryCode, contact data or TerminalID count as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Globalization;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
	/// <summary>
	/// Only the properties marked DataMember are serialized; DisplayString and the static Empty are
	/// not.
	/// </summary>
	[DataContract]
	public class Address
	{
		#region Properties

		/// <summary>
		/// Company name
		/// </summary>
		[DataMember]
		public string CompanyName
		{
			get { return m_CompanyName; }
			set { this.m_CompanyName = value; }
		}
		private string m_CompanyName = string.Empty;


		/// <summary>
		/// First line of address.
		/// </summary>
		[DataMember]
		public string AddressLine1
		{
			get { return m_AddressLine1; }
			set { this.m_AddressLine1 = value; }
		}
		private string m_AddressLine1 = string.Empty;

		/// <summary>
		/// Second line of address.
		/// </summary>
		[DataMember]
		public string AddressLine2
		{
			get { return m_AddressLine2; }
			set { this.m_AddressLine2 = value; }
		}
		private string m_AddressLine2 = string.Empty;

		/// <summary>
		/// Region (szövetsrzég, tartomány, állam) in which city is located.
		/// </summary>
		[DataMember]
		public string Region
		{
			get { return m_Region; }
			set { this.m_Region = value; }
		}
		private string m_Region = string.Empty;

		/// <summary>
		/// City.
		/// </summary>
		[DataMember]
		public string City
		{
			get { return m_City; }
			set { this.m_City = value; }
		}
		private string m_City = string.Empty;

		/// <summary>
		/// Zip/Postal Code.
		/// </summary>
		[DataMember]
		public string ZIP
		{
			get { return m_ZIP; }
			set { this.m_ZIP = value; }
		}
		private string m_ZIP = string.Empty;

		/// <summary>
		/// Country.
		/// </summary>
		[DataMember]
		public string Country
		{
			get { return m_Country; }
			set { this.m_Country = value; }
		}
		private string m_Country = string.Empty;

		/// <summary>
		/// Country code.
		/// </summary>
		[DataMember]
		public string CountryCode
		{
			get { return m_CountryCode; }
			set { this.m_CountryCode = value; }
		}
		private string m_CountryCode = string.Empty;

		/// <summary>
		/// Country ID reference.
		/// </summary>
		[DataMember]
		public int CountryID
		{
			get { return m_CountryID; }
			set { this.m_CountryID = value; }
		}
		/// <summary>
		/// Defaults to 1 here and in the constructor. Unlike the Country and CountryCode strings,
		/// it takes part in Equals and GetHashCode.
		/// </summary>
		private int m_CountryID = 1;

		/// <summary>
		/// Contact phone.
		/// </summary>
		[DataMember]
		public string ContactPhone
		{
			get { return m_ContactPhone; }
			set { this.m_ContactPhone = value; }
		}
		private string m_ContactPhone = string.Empty;

		/// <summary>
		/// Contact information.
		/// </summary>
		[DataMember]
		public string ContactInformation
		{
			get { return m_ContactInformation; }
			set { this.m_ContactInformation = value; }
		}
		private string m_ContactInformation = string.Empty;

		/// <summary>
		/// Contact E-Mail.
		/// </summary>
		[DataMember]
		public string EMail
		{
			get { return m_EMail; }
			set { this.m_EMail = value; }
		}
		private string m_EMail = string.Empty;

		/// <summary>
		/// TerminalID in Ixlano DB.
		/// </summary>
		[DataMember]
		public int TerminalID
		{
			get { return m_TerminalID; }
			set { this.m_TerminalID = value; }
		}
		/// <summary>
		/// Defaults to 1 like CountryID, but Equals and GetHashCode leave it out.
		/// </summary>
		private int m_TerminalID = 1;

		#endregion //Properties

		#region Public methods

		/// <summary>
		/// Repeats the values the field initializers already set. Country and CountryCode are not
		/// touched here and keep their initial empty strings.
		/// </summary>
		public Address()
		{
			this.CompanyName = string.Empty;

			this.AddressLine1 = string.Empty;
			this.AddressLine2 = string.Empty;

			this.City = string.Empty;
			this.Region = string.Empty;
			this.CountryID = 1;
			this.ZIP = string.Empty;
			this.TerminalID = 1;

			this.ContactPhone = string.Empty;
			this.ContactInformation = string.Empty;
			this.EMail = string.Empty;
		}

		/// <summary>
		/// Removes non-printable characters
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static string RemoveNewLinesFromString(string s)
		{
			// Splits on every CR and LF, drops blank pieces, trims the rest and joins them with
			// one space. For example "Main St \r\n\r\n  12 " becomes "Main St 12". Null, empty or
			// whitespace-only input gives an empty string.
			if (!String.IsNullOrWhiteSpace(s))
			{
				return String.Join(" ", s.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries).Where(k => !String.IsNullOrWhiteSpace(k)).Select(k => k.Trim()));
			}
			else
				return String.Empty;
		}

		/// <summary>
		/// One shared instance built by the parameterless constructor. Because Equals compares
		/// field values, any freshly constructed Address compares equal to it.
		/// </summary>
		public static readonly Address Empty = new Address();

		/// <summary>
		/// Property used for showing address in GUI boxes with lazy developers :)
		/// </summary>
		public string DisplayString
		{
			// Computed from the current fields on each read; it is not a DataMember, so it is
			// never serialized.
			get { return this.ToString(); }
		}

		public override string ToString()
		{
			// Uses the single-line layout and passes the backing fields directly, including phone,
			// contact information and e-mail.
			return FormatAddressAsText(this.m_CompanyName, this.m_AddressLine1, this.m_AddressLine2, this.m_Region, this.m_City, this.m_ZIP, this.m_Country, this.m_ContactPhone, this.m_ContactInformation, this.m_EMail);
		}

		#region Static helpers

		/// <summary>
		/// Helper function to format Address as multiline text
		/// </summary>
		/// <param name="address">Address data to format</param>
		/// <returns>Formatted multiline address</returns>
		public static string FormatAddressAsMultilineText(Address address)
		{
			if (address != null)
				return FormatAddressAsMultilineText(address.CompanyName, address.AddressLine1, address.AddressLine2, address.Region, address.City, address.ZIP, address.Country, address.ContactPhone, address.ContactInformation, address.EMail);
			else
				return String.Empty;
		}

		/// <summary>
		/// Helper function to format Address as multiline text
		/// </summary>
		/// <returns>Formatted multiline address</returns>
		public static string FormatAddressAsMultilineText(string companyName, string addressLine1, string addressLine2, string region, string city, string zip, string country)
		{
			// Delegates to the full overload with empty contact fields, so only the address lines
			// come out.
			return FormatAddressAsMultilineText(companyName, addressLine1, addressLine2, region, city, zip, country, String.Empty, String.Empty, String.Empty);
		}

		/// <summary>
		/// Writes each non-blank value on its own line, ending every line with Environment.NewLine.
		/// The result therefore carries a trailing line break, and an address with nothing filled
		/// in gives an empty string.
		/// </summary>
		public static string FormatAddressAsMultilineText(string companyName, string addressLine1, string addressLine2, string region, string city, string zip, string country, string contactPhone, string contactInformation, string email)
		{
			string separator = ", ";

			var sb = new StringBuilder();
			if (!String.IsNullOrWhiteSpace(companyName))
				sb.AppendLine(companyName);
			if (!String.IsNullOrWhiteSpace(addressLine1))
				sb.AppendLine(addressLine1);
			if (!String.IsNullOrWhiteSpace(addressLine2))
				sb.AppendLine(addressLine2);
			// City, zip and country share one line. Blank entries are removed before joining, so
			// no doubled separator appears: city "Town", blank zip and country "Land" give "Town,
			// Land".
			List<string> parts = new List<string>();
			parts.Add(city);
			parts.Add(zip);
			parts.Add(country);
			parts.RemoveAll(String.IsNullOrWhiteSpace);
			if (parts.Count > 0)
				sb.AppendLine(String.Join(separator, parts.ToArray()));
			// The contact lines come out as phone, e-mail, then contact information, which is not
			// the parameter order.
			if (!String.IsNullOrWhiteSpace(contactPhone))
				sb.AppendLine(contactPhone);
			if (!String.IsNullOrWhiteSpace(email))
				sb.AppendLine(email);
			if (!String.IsNullOrWhiteSpace(contactInformation))
				sb.AppendLine(contactInformation);

			return sb.ToString();
		}

		/// <summary>
		/// Helper function to format Address as the text that should be sent to Rewizor in a multiline address parameter
		/// </summary>
		/// <returns>Formatted multiline address</returns>
		public static string FormatAddressAsMultilineTextForInvoice(string companyName, string addressLine1, string addressLine2, string region, string city, string zip, string country, string VAT, string regNr)
		{
			//https://wiki.rewizor.pl/Faktury#Format_wpisu_adresu_w_uniwersalnym_formacie_God.C5.82o_nabywcy
			string separator = " ";

			// Builds the invoice block in this order: company, address lines, then zip and city on
			// one line, then country, then the labeled VAT and registration lines, each ending in
			// a line break.
			var sb = new StringBuilder();
			if (!String.IsNullOrWhiteSpace(companyName))
				sb.AppendLine(companyName);
			if (!String.IsNullOrWhiteSpace(addressLine1))
				sb.AppendLine(addressLine1);
			if (!String.IsNullOrWhiteSpace(addressLine2))
				sb.AppendLine(addressLine2);

			List<string> parts = new List<string>();
			parts.Add(zip);
			parts.Add(city);
			// Only null or empty parts are removed here, so a whitespace-only zip still keeps its
			// slot. Zip "12345" and city "Town" give the line "12345 Town".
			parts.RemoveAll(String.IsNullOrEmpty);
			if (parts.Count > 0)
				sb.AppendLine(String.Join(separator, parts.ToArray()));

			if (!String.IsNullOrWhiteSpace(country))
				sb.AppendLine(country);

			// A VAT value of "123" is written as "Vat.Nr: 123".
			if (!String.IsNullOrWhiteSpace(VAT))
				sb.AppendLine(string.Format("Vat.Nr: {0}", VAT));

			if (!String.IsNullOrWhiteSpace(regNr))
				sb.AppendLine(String.Format("Reg.Nr: {0}", regNr));

			return sb.ToString();
		}

		/// <summary>
		/// Helper function to format Address as multiline text
		/// </summary>
		/// <returns>Formatted multiline address</returns>
		public static string FormatAddressAsText(string companyName, string addressLine1, string addressLine2, string region, string city, string zip, string country)
		{
			return FormatAddressAsText(companyName, addressLine1, addressLine2, region, city, zip, country, String.Empty, String.Empty, String.Empty);
		}

		/// <summary>
		/// Helper function to format Address as multiline text
		/// </summary>
		/// <returns>Formatted multiline address</returns>
		public static string FormatAddressAsText(string companyName, string addressLine1, string addressLine2, string region, string city, string zip, string country, string contactPhone, string contactInformation, string email)
		{
			string separator = ", ";

			var sb = new StringBuilder();
			if (!String.IsNullOrWhiteSpace(companyName))
				sb.Append(companyName);
			if (!String.IsNullOrWhiteSpace(addressLine1))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(addressLine1);
			}
			if (!String.IsNullOrWhiteSpace(addressLine2))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(addressLine2);
			}
			if (!String.IsNullOrWhiteSpace(zip))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(zip);
			}
			if (!String.IsNullOrWhiteSpace(city))
			{
				if (sb.Length > 0)
				{
					// When a zip comes right before the city, they are joined by a single space.
					// Without a zip, the city gets ", " like every other part.
					if (!String.IsNullOrWhiteSpace(zip))
						sb.Append(" ");
					else
						sb.Append(separator);
				}
				sb.Append(city);
			}
			if (!String.IsNullOrWhiteSpace(region))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(region);
			}
			// A country reading "(unknown)" in any casing, compared in the current culture, is
			// left out.
			if (!String.IsNullOrWhiteSpace(country) && !country.Equals("(unknown)", StringComparison.CurrentCultureIgnoreCase))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(country);
			}
			if (!String.IsNullOrWhiteSpace(contactPhone))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(contactPhone);
			}
			if (!String.IsNullOrWhiteSpace(email))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(email);
			}
			if (!String.IsNullOrWhiteSpace(contactInformation))
			{
				if (sb.Length > 0)
					sb.Append(separator);
				sb.Append(contactInformation);
			}

			return sb.ToString();
		}

		public override int GetHashCode()
		{
			var sb = new StringBuilder();
			sb.Append(this.CompanyName);
			sb.Append(this.AddressLine1);
			sb.Append(this.AddressLine2);
			sb.Append(this.CountryID.ToString(CultureInfo.InvariantCulture));
			sb.Append(this.Region);
			sb.Append(this.City);
			sb.Append(this.ZIP);
			return sb.ToString().GetHashCode();
		}

		/// <summary>
		/// Equality compares the same fields as GetHashCode. Null or another type is never equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as Address;
			// The exact type check stops an instance of a derived type from equalling a plain
			// Address, even when the fields match.
			if (other == null || other.GetType() != this.GetType())
				return false;
			return this.CompanyName == other.CompanyName && this.AddressLine1 == other.AddressLine1 && this.AddressLine2 == other.AddressLine2
				&& this.CountryID == other.CountryID && this.Region == other.Region && this.City == other.City && this.ZIP == other.ZIP;
		}
		#endregion

		#endregion
	}
}
