using TalviRex.Contracts.Next.Dtos.SubDtos;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Defines the <see cref="DoctorUpdateV1ApiDTO" />
    /// </summary>
    public class DoctorUpdateV1ApiDTO
    {
        #region Members

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Communication
        /// </summary>
        public BusinessCommunicationV1ApiDTO Communication { get; set; }

        /// <summary>
        /// Gets or sets the Address
        /// </summary>
        public AddressV1ApiDTO Address { get; set; }

        #endregion
    }
}
