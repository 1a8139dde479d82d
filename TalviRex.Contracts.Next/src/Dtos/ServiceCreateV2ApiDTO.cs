using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Create service version 2
    /// </summary>
    public class ServiceCreateV2ApiDTO : ServiceBaseV2ApiDTO, IObjectWithId
    {
        /// <summary>
        /// Service identifier
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Customer identifier
        /// </summary
        public Guid CustomerId { get; set; }
    }
}
