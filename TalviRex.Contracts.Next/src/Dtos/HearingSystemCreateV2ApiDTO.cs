using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// v2 create adds the owning customer to the UTC-checked base.
    /// </summary>
    public class HearingSystemCreateV2ApiDTO : HearingSystemBaseV2ApiDTO
    {
        /// <summary>
        /// Gets or sets the CustomerId
        /// </summary>
        public Guid CustomerId { get; set; }
    }
}
