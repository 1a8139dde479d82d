/*
 * Holds one message with its recipient type, ids, subject, content, type and attachments.
 */
using ElvoRo.Models.SubModels;
using ElvoRo.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoRo.Models
{
    public class Message : NotifyPropertyChangedBase
    {
        public RecipientType RecipientType { get; set; }
        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid? NewsletterId { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public DateTime CreatedAt { get; set; }
        private bool _isRead;
        public Guid? ReplyOnMessageId { get; set; }
        public string MessageType { get; set; }
        /// <summary>
        /// IsRead is the only property here that raises change notification, through SetProperty.
        /// </summary>
        public bool IsRead
        {
            get => _isRead;
            set => SetProperty(ref _isRead, value);
        }
        /// <summary>
        /// True only for a non-null list with at least one entry; it raises no notification when
        /// MessageAttachments is replaced.
        /// </summary>
        public bool HasAttachment => MessageAttachments?.Any() == true;
        public List<MessageAttachment> MessageAttachments { get; set; }
    }
}
