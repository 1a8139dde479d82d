using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Attachment metadata sent when a newsletter's documents are updated. The Id is caller-chosen,
    /// and there is no file data in this type.
    /// </summary>
    public class NewsletterAttachmentCreateV1ApiDTO
    {
        #region Members

        /// <summary>
        /// Gets or sets the Id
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


        #endregion
    }
}
