using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Database.V2.LocalObjects.SubEntities;
using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a message entity in the database.
/// </summary>
public class MessageEntityV2
{
    /// <summary>
    /// The unique identifier of the message.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The content of the message.
    /// </summary>
    public string Content { get; set; } = null!;

    /// <summary>
    /// The timestamp indicating when the message was created.
    /// </summary>
    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// Indicates whether the message entity is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Indicates whether the customer has deleted the message.
    /// </summary>
    public bool IsDeletedFromCustomer { get; set; }

    /// <summary>
    /// The unique identifier of the newsletter associated with this message, if any.
    /// </summary>
    public Guid? NewsletterId { get; set; }

    /// <summary>
    /// The timestamp indicating when the customer read the message, if applicable.
    /// </summary>
    public DateTime? ReadFromCustomerAt { get; set; }

    /// <summary>
    /// The timestamp indicating when the customer received the message, if applicable.
    /// </summary>
    public DateTime? ReceivedFromCustomerAt { get; set; }

    /// <summary>
    /// The recipient type of the message.
    /// </summary>
    public int RecipientType { get; set; }

    /// <summary>
    /// The unique identifier of the message being replied to, if any.
    /// </summary>
    public Guid? ReplyOnMessageId { get; set; }

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The subject of the message.
    /// </summary>
    public string Subject { get; set; } = null!;

    /// <summary>
    /// The list of attachments associated with the message.
    /// </summary>
    public List<MessageAttachment> Attachments { get; set; } = new();

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
