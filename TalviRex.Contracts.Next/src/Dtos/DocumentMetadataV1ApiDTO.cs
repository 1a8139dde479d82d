using System;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Document metadata as returned. Size is a long, so files over 2 GB fit, unlike the int? Size
    /// on newsletter attachments. UploadAt and FileDate are non-nullable and carry no UTC check
    /// here.
    /// </summary>
    public class DocumentMetadataV1ApiDTO : DocumentMetadataBaseV1ApiDTO, IObjectWithId
    {
        #region Members

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the CustomerId
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Extension
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the Size
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the Hash
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Gets or sets the UploadAt
        /// </summary>
        public DateTime UploadAt { get; set; }

        /// <summary>
        /// Gets or sets the FileDate
        /// </summary>
        public DateTime FileDate { get; set; }

        #endregion
    }
}
