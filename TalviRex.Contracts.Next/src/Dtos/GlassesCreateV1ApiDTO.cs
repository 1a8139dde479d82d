/*
 * Glasses create request: the shared glasses fields plus the owning CustomerId.
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesCreateV1ApiDTO : GlassesBaseV1ApiDTO
    {
        public Guid CustomerId { get; set; }
    }
}
