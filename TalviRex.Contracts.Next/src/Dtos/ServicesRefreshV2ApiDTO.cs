using TalviRex.Contracts.Next.Interfaces;
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Refresh services version 2
    /// </summary>
    public class ServicesRefreshV2ApiDTO
    {
        /// <summary>
        /// Customer identifier
        /// </summary
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Services
        /// </summary>
        public List<ServiceRefreshV2ApiDTO> Services { get; set; }
    }
}
