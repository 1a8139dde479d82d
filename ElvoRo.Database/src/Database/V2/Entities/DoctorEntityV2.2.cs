/*
 * Holds a doctor's name with communication and address sub-objects marked [Required], both null
 * until assigned.
 */
namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;
using System.ComponentModel.DataAnnotations;

public class DoctorEntityV2 : EntityBaseV2
{
    public string Name { get; set; }

    [Required]
    public EnterpriseCommunication Communication { get; set; }

    [Required]
    public Address Address { get; set; }
}
