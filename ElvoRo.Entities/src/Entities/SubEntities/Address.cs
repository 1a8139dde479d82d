/*
 * A postal address used by customers, branches and doctors; all four parts are free-form strings.
 */
namespace ElvoRo.Entities.SubEntities
{
    public class Address
    {
        public string StreetAndNo { get; set; }

        public string City { get; set; }
        
        public string Zip { get; set; }

        public string Country { get; set; }
    }
}
