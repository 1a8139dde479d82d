using System;
using TalviRex.Contracts.Next.Validation;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Shared document metadata for create and update. AvailableUntil is optional; when set it must
    /// pass IsUtcDateTime.
    /// </summary>
    public abstract class DocumentMetadataBaseV1ApiDTO
    {
        #region Methods

        /// <summary>
        /// Gets or sets the Category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the AvailableUntil
        /// </summary>
        [IsUtcDateTime]
        public DateTime? AvailableUntil { get; set; }

        #endregion
    }
}
