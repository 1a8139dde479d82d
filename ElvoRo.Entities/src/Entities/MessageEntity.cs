/*
 * Represents one message for a customer, with a recipient type, subject, body, creation time and
 * an optional reply link. The read, deleted and received states are not stored flags: each one is
 * computed from whether its timestamp is set. Subject and Content have Update methods that assign
 * a value only when all of their specs pass.
 */
using Common.Interfaces;
using ElvoRo.Entities.Interfaces;
using ElvoRo.Entities.SubEntities;
using ElvoRo.Entities.Validations;
using ElvoRo.Validation;
using System;
using System.ComponentModel.DataAnnotations;

namespace ElvoRo.Entities
{
    public class MessageEntity : IEntityBase, IHaveCustomerId
    {
        public Guid Id { get; set; }

        public RecipientType RecipientType { get; set; }
        
        public Guid CustomerId { get; set; }

        /// <summary>
        /// [Required] is used only for DataAnnotations validation; setting the property directly
        /// bypasses it and the Update specs.
        /// </summary>
        [Required]
        public string Subject { get; set; }
        
        [Required]
        public string Content { get; set; }

        public DateTime CreatedAt { get; set; }

        public Guid? ReplyOnMessageId { get; set; }

        /// <summary>
        /// Setting ReadAt back to null makes IsRead false again; IsDeleted and Received work the
        /// same way with their timestamps.
        /// </summary>
        public bool IsRead => ReadAt.HasValue;

        public DateTime? ReadAt { get; set; }

        public bool IsDeleted => DeletedAt.HasValue;

        public DateTime? DeletedAt { get; set; }

        public bool Received => ReceivedAt.HasValue;

        public DateTime? ReceivedAt { get; set; }

        #region Update

        /// <summary>
        /// Runs the fill check and the length check together, and assigns Subject only if both
        /// pass. The returned ErrorList contains every failure.
        /// </summary>
        public ErrorList UpdateSubject(string subject)
            => SpecHelper.Validate(
                () => Subject = subject,

                new SpecWithValue<string>(
                    new MessageSubjectGefuelltSpecification(),
                    subject),
                new SpecWithValue<string>(
                    new MessageSubjectLaengeSpecification(),
                    subject));

        public ErrorList UpdateContent(string content)
            => SpecHelper.Validate(
                () => Content = content,

                new SpecWithValue<string>(
                    new MessageContentGefuelltSpecification(),
                    content));

        #endregion
    }
}
