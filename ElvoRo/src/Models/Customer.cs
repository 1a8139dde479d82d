/*
 * Customer record tied to a branch, with doctors, names, contact data and visit dates. Only
 * Communication and Address are marked Required; names, numbers and dates are nullable and may be
 * missing.
 */
using System.ComponentModel.DataAnnotations;
using ElvoRo.Models.SubModels;

namespace ElvoRo.Models;

public class Customer
{
	public Guid Id { get; set; }
	public Guid BranchId { get; set; }
	public List<CustomerDoctor> Doctors { get; set; }

	public string? ExternalCustomerNumber { get; set; }
	public string? FirstName { get; set; }
	public string? LastName { get; set; }
	public string? Title { get; set; }
	public string? Salutation { get; set; }
	[Required] public CustomerCommunication Communication { get; set; }
	[Required] public Address Address { get; set; }

	public DateTime? Birthday { get; set; }

	public DateTime? FirstVisit { get; set; }
}
