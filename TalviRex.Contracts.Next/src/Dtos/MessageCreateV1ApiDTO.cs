/*
 * Request to create a message for one customer, optionally replying to an earlier message through
 * ReplyOnMessageId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    public class MessageCreateV1ApiDTO : IObjectWithId
    {
        #region Members

        public Guid Id { get; set; }

        public Guid? ReplyOnMessageId { get; set; }

        public RecipientTypeV1ApiDTO RecipientType { get; set; }

        public Guid CustomerId { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only subjects; StringLength then caps the
        /// subject at 100 characters.
        /// </summary>
        [Required(ErrorMessage = "Es muss ein Betreff angegeben werden.")]
        [StringLength(100, ErrorMessage = "Der Betreff darf maximal 100 Zeichen lang sein.")]
        public string Subject { get; set; }

        /// <summary>
        /// AllowEmptyStrings lets Required reject only null, so an empty string fails on
        /// MinimumLength = 1 instead; content of 1 to 10000 characters passes, including a single
        /// space.
        /// </summary>
        [Required(ErrorMessage = "Es muss ein Inhalt angegeben werden.", AllowEmptyStrings = true)]
        [StringLength(10000, MinimumLength = 1, ErrorMessage = "Es muss ein Inhalt angegeben werden.")]
        public string Content { get; set; }

        #endregion
    }
}
