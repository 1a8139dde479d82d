/*
 * Contact data for branches and doctors: one phone number, an email address and a URL.
 */
namespace ElvoRo.Entities.SubEntities
{
    public class EnterpriseCommunication
    {
        public string Telephone { get; set; }

        public string Email { get; set; }

        public string Url { get; set; }
    }
}
