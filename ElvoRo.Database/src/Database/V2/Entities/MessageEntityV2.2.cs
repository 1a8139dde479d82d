/*
 * Holds one message with its recipient type, required subject and content, creation date, optional
 * links to a replied message and a newsletter, and attachments. Customer-side read and received
 * states are derived from their dates, while the deleted state is a separate flag.
 */
namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

public class MessageEntityV2 : EntityBaseV2
{
    public RecipientType RecipientType { get; set; }

    [Required]
    public string Subject { get; set; }

    [Required]
    public string Content { get; set; }

    private DateTime _createdAt;
    public DateTime CreatedAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_createdAt);
        set => _createdAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    public Guid? ReplyOnMessageId { get; set; }

    public Guid? NewsletterId { get; set; }

    #region IsReadFromCustomer

    private DateTime? _readFromCustomerAt;
    /// <summary>
    /// Has no setter: it reports whether the ReadFromCustomerAt getter returns a value, so marking
    /// a message read means assigning that date, and setting the date back to null makes it unread.
    /// </summary>
    public bool IsReadFromCustomer
    {
        get => ReadFromCustomerAt.HasValue;
    }

    public DateTime? ReadFromCustomerAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_readFromCustomerAt);
        set => _readFromCustomerAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }
    #endregion

    #region IsReceivedFromCustomer

    private DateTime? _receivedFromCustomerAt;
    /// <summary>
    /// Follows the same pattern: assigning ReceivedFromCustomerAt is the only way to change this
    /// flag.
    /// </summary>
    public bool IsReceivedFromCustomer
    {
        get => ReceivedFromCustomerAt.HasValue;
    }

    public DateTime? ReceivedFromCustomerAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_receivedFromCustomerAt);
        set => _receivedFromCustomerAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }
    #endregion

    /// <summary>
    /// Unlike the read and received states, this is a stored bool with no date, and it is separate
    /// from the inherited IsDeleted.
    /// </summary>
    public bool IsDeletedFromCustomer { get; set; }

    /// <summary>
    /// Has no initializer, so Attachments is null until assigned.
    /// </summary>
    public List<MessageAttachment> Attachments { get; set; }
}
