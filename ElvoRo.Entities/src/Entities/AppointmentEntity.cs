using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using System;

namespace ElvoRo.Entities
{
    /// <summary>
    /// A single appointment of a customer at a branch.
    /// </summary>
    public class AppointmentEntity : IEntityBase, IHaveCustomerId
    {
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        public Guid BranchId { get; set; }

        /// <summary>
        /// Start and End are not checked against each other here.
        /// </summary>
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        /// <summary>
        /// Ganztägiger Termin
        /// </summary>
        public bool AllDay { get; set; }

        /// <summary>
        /// Der übermittelte Wert für den Betreff des Termines
        /// </summary>
        public string Title { get; set; }
    }
}
