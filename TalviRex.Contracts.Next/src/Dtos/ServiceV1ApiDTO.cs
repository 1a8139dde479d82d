using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Service version 1
    /// </summary>
    public class ServiceV1ApiDTO : ServiceBaseV1ApiDTO, IObjectWithId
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
