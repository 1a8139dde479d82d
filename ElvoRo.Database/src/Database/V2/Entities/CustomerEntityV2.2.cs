/*
 * Describes a customer record tied to a branch through BranchId, with name fields, communication
 * and address sub-objects, linked doctors and optional birthday and first-visit dates. Both dates
 * pass through FixDateTimeKindService.TrySpecifyUtcKind on read and write.
 */
namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

public class CustomerEntityV2 : EntityBaseV2
{
    public Guid BranchId { get; set; }

    /// <summary>
    /// Has no initializer, so Doctors is null until assigned; each CustomerDoctor entry pairs a
    /// DoctorId with a DoctorType.
    /// </summary>
    public List<CustomerDoctor> Doctors { get; set; }

    public string ExternalCustomerNumber { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Title { get; set; }

    public string Salutation { get; set; }

    /// <summary>
    /// [Required] takes effect only where DataAnnotations validation runs; the property itself
    /// starts as null.
    /// </summary>
    [Required]
    public CustomerCommunication Communication { get; set; }

    [Required]
    public Address Address { get; set; }

    private DateTime? _birthday;
    public DateTime? Birthday
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_birthday);
        set => _birthday = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    private DateTime? _firstVisit;
    public DateTime? FirstVisit
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_firstVisit);
        set => _firstVisit = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }
}
