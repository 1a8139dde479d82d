/*
 * Groups one customer's GlassesEntity records into a list with sync state. ShouldSync starts true
 * and SynchronizedAt, held as a string, starts null.
 */
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using System;
using System.Collections.Generic;

namespace ElvoRo.Entities.EO
{
    public class GlassesListEntity : ISyncModelBase, IHaveEntityList<GlassesEntity>
    {        
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; } = null;

        public List<GlassesEntity> EntityList { get; set; }
    }
}
