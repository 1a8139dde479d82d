/*
 * Carries the list of attachment create entries used to update a newsletter.
 */
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterUpdateAttachmentsV1ApiDTO
    {
        #region Members

        public List<NewsletterAttachmentCreateV1ApiDTO> Documents { get; set; }

        #endregion
    }
}
