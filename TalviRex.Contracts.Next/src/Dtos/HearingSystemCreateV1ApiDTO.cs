using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Create adds the owning customer to the v1 base.
    /// </summary>
    public class HearingSystemCreateV1ApiDTO : HearingSystemBaseV1ApiDTO
    {
        /// <summary>
        /// Gets or sets the CustomerId
        /// </summary>
        public Guid CustomerId { get; set; }
    }
}
