using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Refresh service version 2
    /// </summary>
    public class ServiceRefreshV2ApiDTO : ServiceBaseV2ApiDTO, IObjectWithId
    {
        /// <summary>
        /// Service identifier
        /// </summary>
        public Guid Id { get; set; }
    }
}
