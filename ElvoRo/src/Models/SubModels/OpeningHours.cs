/*
 * Holds one day's opening hours as From and To time strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Models.SubModels
{
    public class OpeningHours
    {
        public Guid Id { get; set; }
        public DayOfWeek DayOfWeek { get; set; }

        /// <summary>
        /// Only two-digit 24-hour HH:mm passes: "08:30" and "23:59" pass, "8:30" and "24:00" fail;
        /// it is checked only where DataAnnotations validation runs, and null passes.
        /// </summary>
        [RegularExpression("^([0-1][0-9]|2[0-3]):[0-5][0-9]$")]
        public string From { get; set; }

        [RegularExpression("^([0-1][0-9]|2[0-3]):[0-5][0-9]$")]
        public string To { get; set; }
    }
}
