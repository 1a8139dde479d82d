/*
 * Contact data for an enterprise: one telephone number, an email address and a URL, as strings.
 */
namespace ElvoRo.Models.SubModels
{
    public class EnterpriseCommunication
    {
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string Url { get; set; }
    }
}
