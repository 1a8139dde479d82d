/*
 * Holds the customer's privacy-policy agreement flag, which defaults to false.
 */
using ElvoRo.Models.SubModels;

namespace ElvoRo.Models;

public class CustomerConfiguration
{
	public bool IsPrivacyPolicyAgreed { get; set; }
}
