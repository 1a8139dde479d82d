using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;
using TalviRex.Contracts.Next.Validation;
using System;
using System.ComponentModel.DataAnnotations;

#pragma warning disable CA1056 // URI-like properties should not be strings

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Newsletter version 1
    /// </summary>
    public class NewsletterV1ApiDTO : IObjectWithId
    {
        /// <summary>
        /// Newsletter identifier
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Subject
        /// </summary>
        [Required(ErrorMessage = "Bitte geben Sie einen Betreff ein.")]
        [StringLength(100, ErrorMessage = "Der Betreff darf maximal 100 Zeichen lang sein.")]
        public string Subject { set; get; }

        /// <summary>
        /// Content
        /// </summary>
        [Required(ErrorMessage = "Bitte geben Sie einen Text ein.", AllowEmptyStrings = true)]
        [StringLength(1_000_000, MinimumLength = 1, ErrorMessage = "Es muss ein Inhalt angegeben werden.")]
        public string Content { set; get; }

        /// <summary>
        /// Scheduled at
        /// </summary>
        [IsUtcDateTime]
        public DateTime? ScheduledAt { get; set; }

        /// <summary>
        /// Sent at
        /// </summary>
        [IsUtcDateTime]
        public DateTime? SentAt { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public NewsletterStateV1ApiDTO State
        {
            // State is derived, never stored: SentAt wins over ScheduledAt, so a newsletter with
            // both dates set reports Sent, and one with neither reports Draft. Clearing SentAt
            // moves it back to Scheduled or Draft. Because the getter has no setter, a serializer
            // that writes State cannot set it on read; only the two dates carry it across the
            // wire. The enum starts at 1, so a default-valued NewsletterStateV1ApiDTO never
            // matches any state this getter returns.
            get => this.SentAt.HasValue
                ? NewsletterStateV1ApiDTO.Sent
                : this.ScheduledAt.HasValue
                ? NewsletterStateV1ApiDTO.Scheduled
                : NewsletterStateV1ApiDTO.Draft;
        }

        /// <summary>
        /// Has Attachments
        /// </summary>
        public bool HasAttachments { set; get; }

        /// <summary>
        /// All receiver
        /// </summary>
        public bool AllReceiver { set; get; }

        /// <summary>
        /// Receiver
        /// </summary>
        public int ReceiverCount { set; get; }

        /// <summary>
        /// Receiver Note
        /// </summary>
        public string ReceiverNote { set; get; }

        /// <summary>
        /// Has error
        /// </summary>
        public bool HasError { set; get; }
    }
}
