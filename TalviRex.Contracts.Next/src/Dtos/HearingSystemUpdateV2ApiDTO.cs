/*
 * V2 hearing system update; the base BoughtAt and GuaranteeUntil are marked [IsUtcDateTime].
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class HearingSystemUpdateV2ApiDTO : HearingSystemBaseV2ApiDTO
    {       
        public Guid CustomerId { get; set; }
    }
}
