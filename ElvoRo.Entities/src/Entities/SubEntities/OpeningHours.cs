/*
 * One opening period for a given weekday, bounded by From and To, with its own Id.
 */
using System;
namespace ElvoRo.Entities.SubEntities
{
    public class OpeningHours
    {
        public Guid Id { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
