/*
 * Wraps the per-receiver message states in one list.
 */
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterReceiversStateOfMessagesV1ApiDTO
    {
        public List<NewsletterReceiverStateOfMessageV1ApiDTO> StateOfMessages { get; set; }
    }
}
