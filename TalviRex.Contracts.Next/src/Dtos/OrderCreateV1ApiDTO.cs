using TalviRex.Contracts.Next.Interfaces;
using System;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Order create version 1
    /// </summary>
    public class OrderCreateV1ApiDTO : IObjectWithId
    {
        /// <summary>
        /// Order identifier
        /// </summary>
        public Guid Id { get; set; }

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
        public DateTime? StatusDate { set; get; }

        /// <summary>
        /// Status icon
        /// </summary>
        public int? StatusIcon { set; get; }
    }
}
