using System;
using System.Net.Mail;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Responsible for working with a single email address and translating 
    /// it to and from a string
    /// </summary>
    public class EmailAddress
    {
        private string m_Name;
        private string m_Address;

        /// <summary>
        /// Default constructor
        /// </summary>
        public EmailAddress()
        { }

        /// <summary>
        /// Constructs the email address from a simple string
        /// </summary>
        /// <param name="address">Recipient email address</param>
        public EmailAddress(string address)
        {
            this.SetAddress(address);
        }

        /// <summary>
        /// Sets the email address from a simple string
        /// </summary>
        /// <param name="address">Recipient email address</param>
        public void SetAddress(string address)
        {
            // MailAddress throws on null, empty or badly formed input. Name is taken from the user
            // part before '@', not from a display name.
            MailAddress mailAddress = new MailAddress(address);
            m_Address = mailAddress.Address;
            m_Name = mailAddress.User;
        }

        /// <summary>
        /// Sets the email address from another email address
        /// </summary>
        /// <param name="address">recipient</param>
        public void SetAddress(EmailAddress address)
        {
            // A null source clears both fields to empty rather than leaving the old values.
            if (address != null)
            {
                m_Name = address.Name;
                m_Address = address.Address;
            }
            else
            {
                m_Name = string.Empty;
                m_Address = string.Empty;
            }
        }

        /// <summary>
        /// Name of the recipient
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Email address of the recipient
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        /// <summary>
        /// For retrieving the string and it can be used with the System.Net.Mail classes.
        /// </summary>
        /// <returns>A formatted email address</returns>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(m_Name))
                return "\"" + m_Name + "\" <" + m_Address + ">";
            else if (!string.IsNullOrWhiteSpace(m_Address))
                return m_Address;
            else
                return base.ToString();
        }

        /// <summary>
        /// To parse an email address from a simple sting container e-mail address
        /// </summary>
        /// <param name="address">recipient email address</param>
        /// <returns>Returns the string in an <see cref="EmailAddress"/></returns>
        public static EmailAddress ParseFromString(string address)
        {
            // This throws the same way the constructor does on invalid input, so callers that need
            // a bool should use IsValid.
            return new EmailAddress(address);
        }

        public static bool IsValid(string singleOrCommaSeparatedAddresses)
        {
            if (!string.IsNullOrWhiteSpace(singleOrCommaSeparatedAddresses))
            {
                var emailAddressValidator = new System.ComponentModel.DataAnnotations.EmailAddressAttribute();
                // Split never returns null, so the else branch below never runs. Spaces around
                // commas are not trimmed, so each piece goes to the validator exactly as it is.
                var addresses = singleOrCommaSeparatedAddresses.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (addresses != null)
                {
                    foreach (var address in addresses)
                    {
                        if (!emailAddressValidator.IsValid(address))
                            return false;
                    }

                    // Returns true only if every non-empty comma-separated piece passes
                    // EmailAddressAttribute.
                    return true;
                }
                else
                    return emailAddressValidator.IsValid(singleOrCommaSeparatedAddresses);
            }

            // Null, empty or whitespace-only input is reported as invalid.
            return false;
        }
    }
}
