/*
 * Receiver update with a note; CustomerIds is a HashSet, so duplicate IDs collapse into one.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterUpdateReceiversV1ApiDTO
    {
        #region Methods

        public string ReceiverNote { get; set; }

        public HashSet<Guid> CustomerIds { get; set; }

        #endregion
    }
}
