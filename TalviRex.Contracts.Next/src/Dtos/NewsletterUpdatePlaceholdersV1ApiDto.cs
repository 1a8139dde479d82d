/*
 * Carries a list of customer placeholder entries for updating a newsletter's placeholders.
 */
using System.Collections.Generic;
using TalviRex.Contracts.Next.Dtos.SubDtos;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterUpdatePlaceholdersV1ApiDTO
    {
        #region Methods

        public List<CustomerPlaceholderV1ApiDTO> CustomerPlaceholders { get; set; }

        #endregion
    }
}
