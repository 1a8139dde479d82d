/*
 * Full message record tracking both sides: branch read and delete state, and customer receive,
 * read and delete times.
 */
using System;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    public class MessageV1ApiDTO : IObjectWithId
    {
        #region Members

        public Guid Id { get; set; }

        public Guid? NewsletterId { get; set; }

        public RecipientTypeV1ApiDTO RecipientType { get; set; }

        public Guid CustomerId { get; set; }

        public string Subject { get; set; }

        public string Content { get; set; }

        public DateTime CreatedAt { get; set; }

        public Guid? ReplyOnMessageId { get; set; }

        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Computed from ReadFromBranchAt, declared just below; null means unread.
        /// </summary>
        public bool IsReadFromBranch => ReadFromBranchAt.HasValue;

        public DateTime? ReadFromBranchAt { get; set; }

        /// <summary>
        /// Branch deletion is a stored bool, while customer deletion below is derived from
        /// DeletedFromCustomerAt.
        /// </summary>
        public bool IsDeletedFromBranch { get; set; }

        public DateTime? ReceivedFromCustomerAt { get; set; }

        public DateTime? ReadFromCustomerAt { get; set; }

        public DateTime? DeletedFromCustomerAt { get; set; }

        /// <summary>
        /// Each customer flag here has no setter and is true exactly when its matching timestamp
        /// has a value.
        /// </summary>
        public bool IsDeletedFromCustomer => DeletedFromCustomerAt.HasValue;

        public bool IsReadFromCustomer => ReadFromCustomerAt.HasValue;

        public bool IsReceivedFromCustomer => ReceivedFromCustomerAt.HasValue;

        #endregion
    }
}
