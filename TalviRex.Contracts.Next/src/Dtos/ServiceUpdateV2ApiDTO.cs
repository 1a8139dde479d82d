using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Update service version 2
    /// </summary>
    public class ServiceUpdateV2ApiDTO : ServiceBaseV2ApiDTO
    {
        /// <summary>
        /// Customer identifier
        /// </summary
        public Guid CustomerId { get; set; }
    }
}
