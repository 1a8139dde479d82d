using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// CustomerPlaceholder
    /// </summary>
    public class CustomerPlaceholderV1ApiDTO
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public Guid CustomerId { set; get; }

        /// <summary>
        /// Placeholders
        /// </summary>
        public List<KeyValuePair<string, string>> Placeholders { set; get; }
    }
}
