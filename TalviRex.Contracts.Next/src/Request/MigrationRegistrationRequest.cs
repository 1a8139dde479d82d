/*
 * Data-annotation rules require each of the three strings to be non-null and at least one
 * character long. EnterpriseId is a non-nullable Guid that is also marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Request
{
    public class MigrationRegistrationRequest
    {
        [Required]
        [MinLength(1)]
        public string CustomerNumber { get; set; }

        [Required]
        [MinLength(1)]
        public string LicenceId { get; set; }

        [Required]
        [MinLength(1)]
        public string ApplicationKey { get; set; }

        [Required]
        public Guid EnterpriseId { get; set; }

    }
}
