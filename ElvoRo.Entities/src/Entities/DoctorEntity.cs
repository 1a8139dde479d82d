/*
 * Describes one doctor of an enterprise, linked by EnterpriseId, with a name, contact data and an
 * address. ShouldSync has no initializer, so it starts as false, unlike the per-customer list
 * records.
 */
using Common.Interfaces;
using ElvoRo.Entities.SubEntities;
using System;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Entities
{
    public class DoctorEntity : ISyncItemBase, IEntityBase
    {
        public Guid Id { get; set; }

        public Guid EnterpriseId { get; set; }

        public bool ShouldSync { get; set; }

        public bool IsDeleted { get; set; }

        public int ServerIndex { get; set; }

        /// <summary>
        /// Der Name des Arztes
        /// </summary>
        public string Name { get; set; }

        [Required]
        public EnterpriseCommunication Communication { get; set; }

        [Required]
        public Address Address { get; set; }
    }
}
