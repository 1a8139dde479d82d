namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// All adress information
    /// </summary>
    public class AddressV1ApiDTO
    {
        /// <summary>
        /// StreetAndNo if given
        /// </summary>
        public string StreetAndNo { set; get; }

        /// <summary>
        /// City if given
        /// </summary>
        public string City { set; get; }

        /// <summary>
        /// Zip if given
        /// </summary>
        public string Zip { set; get; }

        /// <summary>
        /// Country if given
        /// </summary>
        public string Country { set; get; }
    }
}
