/*
 * Keeps the messages for one CustomerId together in one record with a sync flag and a sync
 * timestamp. ShouldSync defaults to true.
 */
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using System;
using System.Collections.Generic;

namespace ElvoRo.Entities
{
    public class BranchMessageListEntity : ISyncModelBase, IEntityBase, IHaveEntityList<MessageEntity>
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; }

        public List<MessageEntity> EntityList { get; set; }
    }
}
