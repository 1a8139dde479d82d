/*
 * Holds a customer's master data: identity, Guid links to an enterprise and a branch, assigned
 * doctors, name, contact data, address and optional dates. The record has its own Id, separate
 * from CustomerId, and ShouldSync starts as true.
 */
using Common.Interfaces;
using ElvoRo.Entities.SubEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Entities
{
    public class CustomerEntity : ISyncModelBase, IEntityBase
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Die für den Kunden vergebene CustomerId.
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Die EnterpriseId der Firma
        /// </summary>
        public Guid EnterpriseId { get; set; }

        /// <summary>
        /// Die Filiale des Kunden
        /// </summary>
        public Guid BranchId { get; set; }

        /// <summary>
        /// Each CustomerDoctor points to a doctor through DoctorId and a DoctorType. The list stays
        /// null, not empty, until it is set.
        /// </summary>
        public List<CustomerDoctor> Doctors { get; set; }

        /// <summary>
        /// Die externe Kundennummer
        /// </summary>
        public string ExternalCustomerNumber { get; set; }

        public bool ShouldSync { get; set; } = true;

        public string SynchronizedAt { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
        
        public string Title { get; set; }

        public string Salutation { get; set; }

        /// <summary>
        /// [Required] only marks these properties for DataAnnotations validation; code can still
        /// assign null to them.
        /// </summary>
        [Required]
        public CustomerCommunication Communication { get; set; }

        [Required]
        public Address Address { get; set; }

        /// <summary>
        /// Birthday and FirstVisit are nullable, so an unknown date stays null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Birthday { get; set; }

        public DateTime? FirstVisit { get; set; }
    }
}
