using TalviRex.Contracts.Next.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos
{
    /// <summary>
    /// Newsletter update version 1
    /// </summary>
    public class NewsletterUpdateV1ApiDTO
    {
        /// <summary>
        /// Subject
        /// </summary>
        [Required(ErrorMessage = "Bitte geben Sie einen Betreff ein.")]
        [StringLength(100, ErrorMessage = "Der Betreff darf maximal 100 Zeichen lang sein.")]
        public string Subject { set; get; }

        /// <summary>
        /// Content
        /// </summary>
        [Required(ErrorMessage = "Bitte geben Sie einen Text ein.")]
        [MaxLength(1_000_000, ErrorMessage = "Der Inhalt darf maximal 1_000_000 lang sein.")]
        public string Content { set; get; }
    }
}
