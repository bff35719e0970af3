using System.Linq;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    /// <summary>
    /// Represents a User in the GALTAZO Shipper
    /// </summary>
    public class User
    {
        /// <summary>
        /// Gets or sets a unique identifier
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the first name of the User.
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Gets or sets the last name of the User.
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// Gets or sets the username of the User.
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Gets or sets the password attribute.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Gets or sets the string token of the User.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the CompanyID The company that owns this user
        /// </summary>
        public int CompanyID { get; set; }

        /// <summary>
        /// Gets or sets the Company Name (informative)
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the integer ID of the SecurityRole (see SecurityRoles.cs)
        /// </summary>
        public int SecurityRoleID { get; set; }
        /// <summary>
        /// Gets or sets the Unique identifier of an ApplicationLogin that can be used to access
        /// the system from a Desktop/Web etc. They can be used to set access restrictions into the
        ///  system. See AccessRight class and Shipper Access Rights.
        ///  </summary>
        public int ApplicationLoginID { get; set; }
        /// <summary>
        /// Gets or sets the Unique identifier of the Team that this user belongs to
        /// </summary>
        public int TeamID { get; set; }
        /// <summary>
        /// Gets or sets the Database owner company name
        /// </summary>
        public string DatabaseOwnerCompanyName { get; set; }

        /// <summary>
        /// Gets the full name of the user, where FirstName + LastName
        /// </summary>
        public string FullName
        {
            // A missing first name or last name is treated as an empty string by the
            // concatenation. With both missing, the result is a single space.
            get
            {
                // Example: FirstName "Ann" and LastName "Lee" give "Ann Lee".
                return this.FirstName + " " + this.LastName;
            }
        }


    }
}
