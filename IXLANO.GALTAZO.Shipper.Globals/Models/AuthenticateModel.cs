/*
 * Login request checked by data annotations: Username and ApplicationModule are required, Password
 * is not.
 */
using System.ComponentModel.DataAnnotations;

namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class AuthenticateModel
    {
        [Required]
        public string Username { get; set; }

        public string Password { get; set; }

        [Required]
        public IXLANOApplicationModule ApplicationModule { get; set; }
    }
}
