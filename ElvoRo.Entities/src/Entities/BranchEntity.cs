/*
 * Describes one branch of an enterprise, linked by EnterpriseId, with its name, contact data,
 * address, opening hours and appointment settings. ShouldSync has no initializer, so it starts as
 * false, unlike the per-customer list records.
 */
using Common.Interfaces;
using ElvoRo.Entities.SubEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Entities
{
    public class BranchEntity : ISyncItemBase, IEntityBase
    {
        public Guid Id { get; set; }

        public Guid EnterpriseId { get; set; }

        public bool ShouldSync { get; set; }

        public bool IsDeleted { get; set; }

        public int ServerIndex { get; set; }

        /// <summary>
        /// Der Name der Filiale
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// [Required] only marks Communication and Address for DataAnnotations validation; code can
        /// still assign null to them.
        /// </summary>
        [Required]
        public EnterpriseCommunication Communication { get; set; }

        [Required]
        public Address Address { get; set; }

        public List<OpeningHours> OpeningHours { get; set; }

        public string MakeAppointmentUrl { get; set; }

        public AppointmentType AppointmentType { get; set; }
    }
}
