/*
 * Holds a customer's three phone numbers and an email address as free-form strings, with no checks
 * in this class.
 */
namespace ElvoRo.Entities.SubEntities
{
    public class CustomerCommunication
    {
        public string TelephoneHome { get; set; }
        
        public string TelephoneWork { get; set; }
        
        public string TelephoneMobile { get; set; }
        
        public string Email { get; set; }
    }
}
