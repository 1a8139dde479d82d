/*
 * Per-customer state of one message, referenced by MessageId: when it was received, when it was
 * read (null if it was not), and a deletion flag.
 */
using System;

namespace ElvoRo.SubEntities
{
    public class CustomerMessageInfo
    {
        public Guid Id { get; set; }

        public Guid MessageId { get; set; }

        public DateTime ReceiveAt { get; set; }

        public DateTime? IsReadAt { get; set; }

        public bool IsDeleted { get; set; }
    }
}
