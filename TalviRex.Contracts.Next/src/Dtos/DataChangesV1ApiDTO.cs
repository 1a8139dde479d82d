using TalviRex.Contracts.Next.Interfaces;
using System;
using System.Collections.Generic;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Include all created, modified or deleted data sets.
    /// </summary>
    public class DataChangesV1ApiDTO<T> where T : IObjectWithId
    {
        /// <summary>
        /// New and changed items together, with no marker for which is which.
        /// </summary>
        public List<T> ChangedData { get; set; } //new or modified data

        /// <summary>
        /// Only ids are listed for deleted items. Either list may be null, so check before
        /// iterating.
        /// </summary>
        public List<Guid> DeletedIds { get; set; }
    }
}
