using TalviRex.Contracts.Next.Interfaces;
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Refresh services version 1
    /// </summary>
    public class ServicesRefreshV1ApiDTO
    {
        /// <summary>
        /// Customer identifier
        /// </summary
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Services
        /// </summary>
        public List<ServiceRefreshV1ApiDTO> Services { get; set; }
    }
}
