/*
 * Pairs one CustomerId with a list of glasses refresh entries; GlassesList is null unless
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesListRefreshV1ApiDTO
    {
        public Guid CustomerId { get; set; }

        public List<GlassesRefreshV1ApiDTO> GlassesList { get; set; }
    }
}
