/*
 * Plain postal address: street with house number, city, zip and country, all strings.
 */
namespace ElvoRo.Models.SubModels
{
    public class Address
    {
        public string StreetAndNo { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }
}
