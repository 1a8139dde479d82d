/*
 * Groups one customer's ContactLensEntity records into a list with sync state. ShouldSync starts
 * true and SynchronizedAt, a string rather than a date, starts null.
 */
using System;
using System.Collections.Generic;
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;

namespace ElvoRo.Entities.EO
{
    public class ContactLensListEntity : ISyncModelBase, IHaveEntityList<ContactLensEntity>
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; } = null;

        public List<ContactLensEntity> EntityList { get; set; }
    }
}
