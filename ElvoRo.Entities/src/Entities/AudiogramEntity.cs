/*
 * Holds one dated set of measurements for one customer, identified by its own Id and by
 * CustomerId. Measurements is null until it is assigned.
 */
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using ElvoRo.Entities.SubEntities;
using System;
using System.Collections.Generic;

namespace ElvoRo.Entities
{
    public class AudiogramEntity : IEntityBase, IHaveCustomerId
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public DateTime MeasuredOn { get; set; }

        public List<Measurement> Measurements { get; set; }
    }
}
