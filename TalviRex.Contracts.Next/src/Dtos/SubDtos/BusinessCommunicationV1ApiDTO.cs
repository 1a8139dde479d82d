namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// Business communication data
    /// </summary>
    public class BusinessCommunicationV1ApiDTO
    {
        /// <summary>
        /// Telephone
        /// </summary>
        public string Telephone { set; get; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { set; get; }

        /// <summary>
        /// Url
        /// </summary>
        public string Url { set; get; }
    }
}
