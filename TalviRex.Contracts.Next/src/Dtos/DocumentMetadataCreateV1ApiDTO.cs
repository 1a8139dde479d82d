using System;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Create payload; Id is supplied by the caller and CustomerId ties the document to one
    /// customer.
    /// </summary>
    public class DocumentMetadataCreateV1ApiDTO : DocumentMetadataBaseV1ApiDTO, IObjectWithId
    {
        #region Methods

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the CustomerId
        /// </summary>
        public Guid CustomerId { get; set; }

        #endregion
    }
}
