/*
 * Carries two identifiers, Id and AttachmentId, plus a display Name for a message attachment.
 */
using System;

namespace ElvoRo.Models
{
    public class MessageAttachment
    {
        public Guid Id { get; set; }
        public Guid AttachmentId { get; set; }
        public string Name { get; set; }
    }
}
