/*
 * Extends Address with a terminal's ID, name, company ID, type, status, remote identifier and
 * booking mode. GetHashCode and Equals are overridden as a pair, as hash-based collections such as
 * Dictionary and HashSet rely on. The hash covers terminal fields and inherited address fields,
 * while Equals checks the terminal fields itself and first defers to the Address comparison.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using System.Globalization;


namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Terminal : Address
    {
        #region private members
        private int m_ID = 0;        
        #endregion private members
        
        #region public members

        [DataMember]
        public int ID
        {
            get { return m_ID; }
            set
            {
                m_ID = value;
            }
        }

        [DataMember] public string Name { get; set; }
        [DataMember] public int CompanyID { get; set; }
        [DataMember] public TerminalType TerminalType { get; set; }
        [DataMember] public TerminalStatus TerminalStatus { get; set; }
        [DataMember] public string RemoteIdentifier { get; set; }
        [DataMember] public TerminalBookingMode TerminalBookingMode { get; set; }
        #endregion public members


        /// <summary>
        /// The Address constructor runs before this body. CompanyID and TerminalBookingMode are not
        /// assigned here and keep their type defaults.
        /// </summary>
        public Terminal()
        {
            ID = 0;
            Name = string.Empty;
            TerminalType = TerminalType.CustomerWarehouse;
            TerminalStatus = TerminalStatus.Active;
            RemoteIdentifier = string.Empty;
        }
        
        public override int GetHashCode()
        {
            // The fields are joined into one string and that string is hashed, so equal field text
            // always gives an equal hash within a process. StringBuilder.Append with a null string
            // appends nothing, so a null Name and an empty Name give the same text.
            StringBuilder hashing = new StringBuilder();

            // Pieces are appended with no separator, so ID 1 with Name "23" and ID 12 with Name
            // "3" both begin with "123" and can hash alike; Equals still tells them apart.
            // InvariantCulture keeps the number text the same whatever the thread's culture.
            hashing.Append(ID.ToString(CultureInfo.InvariantCulture));
            hashing.Append(Name);
            hashing.Append(CompanyID.ToString(CultureInfo.InvariantCulture));
            hashing.Append(CompanyName);
            hashing.Append(AddressLine1);
            hashing.Append(AddressLine2);
            hashing.Append(CountryID.ToString(CultureInfo.InvariantCulture));
            hashing.Append(Region);
            hashing.Append(City);
            hashing.Append(ZIP);
            // Enum names, not their numeric values, go into the text.
            hashing.Append(TerminalType.ToString());
            hashing.Append(TerminalStatus.ToString());

            return (hashing.ToString().GetHashCode());
        }

        /// <summary>
        /// Two terminals are equal when the fields that GetHashCode uses match; another type never is.
        /// </summary>
        public override bool Equals(object obj)
        {
            Terminal target = obj as Terminal;
            // The as-cast gives null both for null and for any non-Terminal argument. Otherwise
            // base.Equals runs the Address comparison first, and only if it passes are the
            // terminal's own fields checked.
            if (target == null || !base.Equals(obj))
                return false;

            // RemoteIdentifier and TerminalBookingMode take part in neither Equals nor
            // GetHashCode, so a difference only in those is not detected here.
            return ID == target.ID && Name == target.Name && CompanyID == target.CompanyID
                && TerminalType == target.TerminalType && TerminalStatus == target.TerminalStatus;
        }

    }
}
