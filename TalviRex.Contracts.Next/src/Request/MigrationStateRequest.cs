/*
 * Has no validation attributes. CustomerRestClientV1 fills only BranchId and leaves LicenceId
 * null.
 */
using System;

namespace TalviRex.Contracts.Next.Request
{
    public class MigrationStateRequest
    {
        public string LicenceId { get; set; }

        public Guid? BranchId { get; set; }
    }
}
