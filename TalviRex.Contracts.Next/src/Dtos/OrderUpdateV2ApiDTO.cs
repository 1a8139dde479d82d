using TalviRex.Contracts.Next.Validation;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Update order version 2
    /// </summary>
    public class OrderUpdateV2ApiDTO
    {
        /// <summary>
        /// Customer identifier
        /// </summary
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// OrderNumber
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// CreatedAt
        /// </summary>
        [IsUtcDateTime]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// IsCompleted
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Status text
        /// </summary>
        public string StatusText { set; get; }

        /// <summary>
        /// Status note
        /// </summary>
        public string StatusNote { set; get; }

        /// <summary>
        /// Status date
        /// </summary>
        [IsUtcDateTime]
        public DateTime? StatusDate { set; get; }

        /// <summary>
        /// Status icon
        /// </summary>
        public int? StatusIcon { set; get; }
    }
}
