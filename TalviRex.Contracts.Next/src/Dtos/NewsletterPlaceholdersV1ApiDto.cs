/*
 * Maps each Guid key to its own dictionary of placeholder names and their values.
 */
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterPlaceholdersV1ApiDTO
    {
        #region Methods

        public Dictionary<Guid, Dictionary<string, string>> Placeholders { get; set; }

        #endregion
    }
}
