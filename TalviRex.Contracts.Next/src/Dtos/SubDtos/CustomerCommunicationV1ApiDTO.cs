namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// All customer communication information
    /// </summary>
    public class CustomerCommunicationV1ApiDTO
    {
        /// <summary>
        /// TelephoneHome if given
        /// </summary>
        public string TelephoneHome { set; get; }

        /// <summary>
        /// TelephoneWork if given
        /// </summary>
        public string TelephoneWork { set; get; }

        /// <summary>
        /// TelephoneMobile if given
        /// </summary>
        public string TelephoneMobile { set; get; }

        /// <summary>
        /// Email if given
        /// </summary>
        public string Email { set; get; }
    }
}
