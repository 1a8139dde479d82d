/*
 * Keeps a customer's messages in one synchronized record, together with a separate list of
 * CustomerMessageInfo entries that point to messages by MessageId. ShouldSync defaults to true.
 */
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using ElvoRo.SubEntities;
using System;
using System.Collections.Generic;

namespace ElvoRo.Entities
{
    public class CustomerMessageListEntity : ISyncModelBase, IEntityBase, IHaveEntityList<MessageEntity>
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; }

        public List<CustomerMessageInfo> MessagesInfos { get; set; }

        public List<MessageEntity> EntityList { get; set; }
    }
}
