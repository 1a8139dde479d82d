/*
 * Same fields as the V1 customer metadata update, but both timestamps are marked [IsUtcDateTime].
 */
using System;
using TalviRex.Contracts.Next.Validation;

namespace TalviRex.Contracts.Next.Dtos
{
    public class MessageUpdateCustomerMetadataV2ApiDTO
    {
        #region Members

        public Guid MessageId { get; set; }

        [IsUtcDateTime]
        public DateTime? ReceivedFromCustomerAt { get; set; }

        [IsUtcDateTime]
        public DateTime? ReadFromCustomerAt { get; set; }

        /// <summary>
        /// Deletion is sent as a flag, not as a timestamp.
        /// </summary>
        public bool IsDeletedFromCustomer { get; set; }

        #endregion
    }
}
