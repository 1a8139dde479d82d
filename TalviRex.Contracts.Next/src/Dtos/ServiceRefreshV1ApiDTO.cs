using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Refresh service version 1
    /// </summary>
    public class ServiceRefreshV1ApiDTO : ServiceBaseV1ApiDTO, IObjectWithId
    {
        /// <summary>
        /// Service identifier
        /// </summary>
        public Guid Id { get; set; }
    }
}
