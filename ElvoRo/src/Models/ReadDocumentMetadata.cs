/*
 * Describes a readable document and derives display text and visibility flags from its
 * availability end date and description.
 */
using ElvoRo.Resources;
using ElvoRo.Utils;
using System;

namespace ElvoRo.Models
{
    public class ReadDocumentMetadata : NotifyPropertyChangedBase
    {
        public Guid Id { get; set; }
        public Guid ReferenceId { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? UploadAt { get; set; }
        public DateTime? FileDate { get; set; }

        /// <summary>
        /// Formats Labels.AvailableHints with the short date in the current culture when the hint
        /// is due, otherwise empty, which in turn drives AvailabilityDateVisible.
        /// </summary>
        public string AvailabilityDate => IsDisplayAvailabilityDate(AvailableUntil) ? 
            string.Format(Labels.AvailableHints, AvailableUntil.Value.ToShortDateString()) : 
            string.Empty;

        public DateTime? AvailableUntil { get; set; }

        /// <summary>
        /// The hint is due once today's UTC date reaches two months before AvailableUntil: a
        /// document ending in ten weeks shows nothing yet, one ending in six weeks shows it, and so
        /// does one already past.
        /// </summary>
        public static bool IsDisplayAvailabilityDate(DateTime? availableUntil)
        {
            return availableUntil.HasValue && availableUntil.Value.AddMonths(-2) <= DateTime.UtcNow.Date;
        }

        public bool AvailabilityDateVisible => !string.IsNullOrEmpty(AvailabilityDate);
        public bool DescriptionVisible => !string.IsNullOrEmpty(Description);
    }
}
