/*
 * Glasses create request on the V2 base, whose BoughtAt carries [IsUtcDateTime].
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesCreateV2ApiDTO : GlassesBaseV2ApiDTO
    {
        public Guid CustomerId { get; set; }
    }
}
