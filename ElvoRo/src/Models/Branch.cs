/*
 * Branch record of an enterprise with contact, address, opening hours and booking settings.
 * Communication and Address are marked Required, so data-annotation validation rejects a branch
 * without them.
 */
using System.ComponentModel.DataAnnotations;
using ElvoRo.Models.SubModels;

namespace ElvoRo.Models;

public class Branch
{
	public Guid Id { get; set; }
	public Guid EnterpriseId { get; set; }
	public bool ShouldSync { get; set; }
	public bool IsDeleted { get; set; }

	public string Name { get; set; }
	[Required] public EnterpriseCommunication Communication { get; set; }
	[Required] public Address Address { get; set; }
	public List<OpeningHours> OpeningHours { get; set; }

	public string? MakeAppointmentUrl { get; set; }
	public AppointmentType AppointmentType { get; set; }
}
