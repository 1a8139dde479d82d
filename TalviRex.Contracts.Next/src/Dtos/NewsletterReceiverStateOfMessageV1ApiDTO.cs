/*
 * One receiver's view of a newsletter message: customer identity plus receive, read and delete
 * times.
 */
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterReceiverStateOfMessageV1ApiDTO
    {
        public Guid CustomerId { get; set; }

        public string ExternalCustomerNumber { get; set; }

        public string CustomerName { get; set; }

        public DateTime? ReceivedFromCustomerAt { get; set; }

        public DateTime? ReadFromCustomerAt { get; set; }

        public DateTime? DeletedFromCustomerAt { get; set; }

        /// <summary>
        /// The three flags have no setters; each is true exactly when its matching timestamp has a
        /// value, for example a null ReadFromCustomerAt gives IsReadFromCustomer false.
        /// </summary>
        public bool IsDeletedFromCustomer => DeletedFromCustomerAt.HasValue;

        public bool IsReadFromCustomer => ReadFromCustomerAt.HasValue;

        public bool IsReceivedFromCustomer => ReceivedFromCustomerAt.HasValue;
    }
}
