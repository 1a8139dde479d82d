/*
 * Keeps a customer's appointments together in one record with a sync flag and a sync timestamp.
 * ShouldSync starts as true for each new instance.
 */
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using System;
using System.Collections.Generic;

namespace ElvoRo.Entities
{
    public class AppointmentListEntity : ISyncModelBase, IEntityBase, IHaveEntityList<AppointmentEntity>
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; }

        public List<AppointmentEntity> EntityList { get; set; }
    }
}
