/*
 * Hearing system update request: the base fields plus the owning CustomerId.
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class HearingSystemUpdateV1ApiDTO : HearingSystemBaseV1ApiDTO
    {       
        public Guid CustomerId { get; set; }
    }
}
