/*
 * Holds one message in a read view, with expand and first-message flags and HTML content.
 */
using System;
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.Models
{
    public class ReadMessage : NotifyPropertyChangedBase
    {
        public Guid Id { get; set; }
        private bool _isExpanded;

        /// <summary>
        /// IsExpanded, IsFirstMessage and Content notify through SetProperty; Id, CreatedAt and
        /// IconMessage do not.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        private bool _isFirstMessage;

        public bool IsFirstMessage
        {
            get => _isFirstMessage;
            set => SetProperty(ref _isFirstMessage, value);
        }

        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Content starts as a short HTML string rather than null.
        /// </summary>
        private string _content = "<html><body><body></html>";

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public string IconMessage { get; set; }
    }
}
