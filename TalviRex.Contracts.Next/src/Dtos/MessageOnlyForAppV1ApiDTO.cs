/*
 * Message as delivered to the app, with its attachments and the customer's receive, read and
 * delete state.
 */
using System;
using System.Collections.Generic;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    public class MessageOnlyForAppV1ApiDTO : IObjectWithId
    {
        #region Members

        public Guid Id { get; set; }

        public RecipientTypeV1ApiDTO RecipientType { get; set; }

        public string Subject { get; set; }

        public string Content { get; set; }

        public DateTime CreatedAt { get; set; }

        public Guid? ReplyOnMessageId { get; set; }

        public Guid? NewsletterId { get; set; }

        public List<AttachmentV1ApiDTO> Attachments { get; set; }

        public DateTime? ReceivedFromCustomerAt { get; set; }

        public DateTime? ReadFromCustomerAt { get; set; }

        /// <summary>
        /// Deletion here is a stored flag, while MessageV1ApiDTO derives it from
        /// DeletedFromCustomerAt.
        /// </summary>
        public bool IsDeletedFromCustomer { get; set; }

        /// <summary>
        /// Derived from ReadFromCustomerAt: true exactly when that timestamp is set, and it has no
        /// setter of its own.
        /// </summary>
        public bool IsReadFromCustomer => ReadFromCustomerAt.HasValue;

        /// <summary>
        /// True when ReceivedFromCustomerAt is set; null means not received.
        /// </summary>
        public bool IsReceivedFromCustomer => ReceivedFromCustomerAt.HasValue;

        #endregion
    }
}
