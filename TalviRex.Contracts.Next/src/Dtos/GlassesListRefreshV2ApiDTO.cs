/*
 * V2 counterpart of the glasses list refresh, holding entries built on GlassesBaseV2ApiDTO.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesListRefreshV2ApiDTO
    {
        public Guid CustomerId { get; set; }

        public List<GlassesRefreshV2ApiDTO> GlassesList { get; set; }
    }
}
