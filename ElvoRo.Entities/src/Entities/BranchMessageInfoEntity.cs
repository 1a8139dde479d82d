/*
 * Tracks the read time and an optional deletion time for one message, referenced by MessageId.
 * DeletedAt can be null, but IsReadAt cannot.
 */
using Common.Interfaces;
using System;

namespace ElvoRo.Entities
{
    public class BranchMessageInfoEntity : IEntityBase
    {
        public Guid Id { get; set; }

        public Guid MessageId { get; set; }

        public DateTime? DeletedAt { get; set; }

        public DateTime IsReadAt { get; set; }
    }
}
