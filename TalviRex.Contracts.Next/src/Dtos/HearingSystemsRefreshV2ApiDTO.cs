/*
 * V2 counterpart of the hearing systems refresh, with entries built on the V2 base.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class HearingSystemsRefreshV2ApiDTO
    {
        public Guid CustomerId { get; set; }

        public List<HearingSystemRefreshV2ApiDTO> HearingSystems { get; set; }
    }
}
