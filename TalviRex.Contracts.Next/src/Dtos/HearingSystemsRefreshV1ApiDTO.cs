/*
 * Pairs one CustomerId with a list of hearing system refresh entries; HearingSystems is null
 * unless assigned.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class HearingSystemsRefreshV1ApiDTO
    {
        public Guid CustomerId { get; set; }

        public List<HearingSystemRefreshV1ApiDTO> HearingSystems { get; set; }
    }
}
