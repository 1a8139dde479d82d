/*
 * Contact channels for a customer: home, work and mobile telephone numbers and an email address,
 * each a string.
 */
namespace ElvoRo.Models.SubModels
{
    public class CustomerCommunication
    {
        public string TelephoneHome { get; set; }
        public string TelephoneWork { get; set; }
        public string TelephoneMobile { get; set; }
        public string Email { get; set; }
    }
}
