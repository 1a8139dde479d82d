using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Update service version 1
    /// </summary>
    public class ServiceUpdateV1ApiDTO : ServiceBaseV1ApiDTO
    {
        /// <summary>
        /// Customer identifier
        /// </summary
        public Guid CustomerId { get; set; }
    }
}
