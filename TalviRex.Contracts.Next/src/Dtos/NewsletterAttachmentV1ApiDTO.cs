using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Attachment as returned. Size is int?, so it is limited to int.MaxValue bytes, about 2 GB.
    /// File fields may be null while no file is stored.
    /// </summary>
    public class NewsletterAttachmentV1ApiDTO
    {
        #region Members

        /// <summary>
        /// Gets or sets the NewsletterAttachmentId.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Category
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }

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
        public int? Size { get; set; }

        /// <summary>
        /// Gets or sets the Hash
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Gets or sets the UploadAt.
        /// </summary>
        public DateTime? UploadAt { get; set; }

        /// <summary>
        /// Gets or sets the FileDate.
        /// </summary>
        public DateTime? FileDate { get; set; }

        #endregion
    }
}
