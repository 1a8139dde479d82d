/*
 * Newsletter create request whose subject and content are checked by data annotations.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TalviRex.Contracts.Next.Interfaces;

namespace TalviRex.Contracts.Next.Dtos
{
    public class NewsletterCreateV1ApiDTO : IObjectWithId
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only subjects; StringLength caps them at 100
        /// characters.
        /// </summary>
        [Required(ErrorMessage = "Bitte geben Sie einen Betreff ein.")]
        [StringLength(100, ErrorMessage = "Der Betreff darf maximal 100 Zeichen lang sein.")]
        public string Subject { get; set; }

        /// <summary>
        /// MaxLength allows up to 1000000 characters of content.
        /// </summary>
        [Required(ErrorMessage = "Bitte geben Sie einen Text ein.")]
        [MaxLength(1000000, ErrorMessage = "Der Inhalt darf maximal 1_000_000 lang sein.")]
        public string Content { get; set; }
    }
}
