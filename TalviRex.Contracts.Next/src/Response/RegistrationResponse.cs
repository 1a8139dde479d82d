/*
 * Returns an enterprise Guid together with an application key string.
 */
using System;

namespace TalviRex.Contracts.Next.Response
{
    public class RegistrationResponse
    {
        public Guid EnterpriseId { get; set; }
        public string ApplicationKey { get; set; }
    }
}
