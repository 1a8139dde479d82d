using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Registrations version 1
    /// The details of a registration.
    /// </summary>
    public class RegistrationV1ApiDTO
    {
        /// <summary>
        /// Licence id
        /// </summary>
        public string LicenceId { set; get; }

        /// <summary>
        /// Enterprise id
        /// </summary>
        public Guid EnterpriseId { set; get; }

        /// <summary>
        /// Licence state
        /// </summary>
        public LicenceStateV1ApiDTO LicenceState { set; get; }

        /// <summary>
        /// License information
        /// </summary>
        public LicenceInformationV1ApiDTO LicenceInformation { set; get; }
    }
}
