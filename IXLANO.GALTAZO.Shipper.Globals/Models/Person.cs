namespace IXLANO.GALTAZO.Shipper.Globals.Models
{
    public class Person
    {
        public int ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Trim drops the joining space when a part is empty. For example, first name "Ann" with an
        /// empty last name gives "Ann".
        /// </summary>
        public string FullName
        {
            get
            {
                return (FirstName + " " + LastName).Trim();
            }
        }

        /// <summary>
        /// Constructor that sets the most important properties to designated values
        /// </summary>
        public Person()
        {
            ID = 0;
            FirstName = string.Empty;
            LastName = string.Empty;
        }
    }
}
