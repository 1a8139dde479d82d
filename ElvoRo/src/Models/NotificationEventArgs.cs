/*
 * Event data carrying a notification's title and message text to event handlers.
 */
using System;

namespace ElvoRo.Models
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
