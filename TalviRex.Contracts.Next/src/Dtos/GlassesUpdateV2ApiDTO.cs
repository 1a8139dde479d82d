/*
 * Glasses update request on the V2 base, adding the owning CustomerId.
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesUpdateV2ApiDTO : GlassesBaseV2ApiDTO
    {      
        public Guid CustomerId { get; set; }
    }
}
