/*
 * Plain data for an order: title, creation time, completion flag, and status text, with a status
 * date and icon number that are nullable.
 */
using System;

namespace ElvoRo.Models
{
    public class Order
    {
        public string Title { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsCompleted { get; set; }
        public string StatusText { get; set; }
        public DateTime? StatusDate { get; set; }
        public int? StatusIcon { get; set; }
    }
}
