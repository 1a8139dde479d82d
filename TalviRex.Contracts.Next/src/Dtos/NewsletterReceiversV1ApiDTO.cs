/*
 * ReceiverCustomerIds starts as an empty list, so it is non-null unless assigned null.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterReceiversV1ApiDTO
    {
        public List<Guid> ReceiverCustomerIds { get; set; } = new List<Guid>();
    }
}
