using System;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos.SubDtos
{
    /// <summary>
    /// All opening hours information
    /// </summary>
    public class OpeningHoursV1ApiDTO
    {
        /// <summary>
        /// DayOfWeek
        /// </summary>
        public DayOfWeek DayOfWeek { set; get; }

        /// <summary>
        /// From of DayOfWeek
        /// </summary>
        [RegularExpression(@"^([0-1][0-9]|2[0-3]):[0-5][0-9]$")]
        public string From { set; get; }

        /// <summary>
        /// Until of DayOfWeek
        /// </summary>
        [RegularExpression(@"^([0-1][0-9]|2[0-3]):[0-5][0-9]$")]
        public string To { set; get; }
    }
}
