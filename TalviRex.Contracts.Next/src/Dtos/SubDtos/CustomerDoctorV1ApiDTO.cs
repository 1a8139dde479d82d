using System;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// ExternalCustomerDoctor version 1
    /// </summary>
    public class CustomerDoctorV1ApiDTO
    {
        /// <summary>
        /// Type of doctor
        /// </summary>
        public DoctorTypeV1ApiDTO DoctorType { get; set; }

        /// <summary>
        /// Id of doctor on server
        /// </summary>
        public Guid DoctorId { get; set; }
    }
}
