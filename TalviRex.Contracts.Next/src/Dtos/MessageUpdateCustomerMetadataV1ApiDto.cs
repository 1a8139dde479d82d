/*
 * Customer-side state change for the message named by MessageId; its timestamps carry no UTC
 * attribute.
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class MessageUpdateCustomerMetadataV1ApiDTO
    {
        #region Members

        public Guid MessageId { get; set; }

        public DateTime? ReceivedFromCustomerAt { get; set; }

        public DateTime? ReadFromCustomerAt { get; set; }

        public bool IsDeletedFromCustomer { get; set; }

        #endregion
    }
}
