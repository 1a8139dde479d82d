/*
 * Describes a branch. Communication and Address carry Required for data-annotation validation,
 * while the name, opening hours and appointment URL may stay null.
 */
using ElvoRo.Database.V2.Entities.SubEntities;
using SyncServer.Contracts.Entities;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Database.V2.Entities
{
    public class BranchEntityV2 : EntityBaseV2
    {
        public string? Name { get; set; }
        [Required] public EnterpriseCommunication Communication { get; set; }
        [Required] public Address Address { get; set; }
        public List<OpeningHours>? OpeningHours { get; set; }
        public string? MakeAppointmentUrl { get; set; }
        public AppointmentType AppointmentType { get; set; }
    }
}
