/*
 * Both strings must be present and at least one character long to pass DataAnnotations validation.
 */
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Request
{
    public class RegistrationRequest
    {
        [Required]
        [MinLength(1)]
        public string CustomerNumber { get; set; }

        [Required]
        [MinLength(1)]
        public string LicenceId { get; set; }
    }
}
