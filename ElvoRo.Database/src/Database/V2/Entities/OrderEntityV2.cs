using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents an order entity in the database.
/// </summary>
public class OrderEntityV2
{
    /// <summary>
    /// The unique identifier of the order.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The timestamp indicating when the order was created.
    /// </summary>
    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// The description of the order.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// Indicates whether the order is completed.
    /// </summary>
    public bool IsCompleted { get; set; }

    /// <summary>
    /// Indicates whether the order is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The order number of the order.
    /// </summary>
    public string OrderNumber { get; set; } = null!;

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The timestamp indicating when the status of the order was last updated.
    /// </summary>
    public DateTime? StatusDate { get; set; }

    /// <summary>
    /// The icon representing the status of the order.
    /// </summary>
    public int? StatusIcon { get; set; }

    /// <summary>
    /// The note associated with the status of the order.
    /// </summary>
    public string? StatusNote { get; set; }

    /// <summary>
    /// The text describing the status of the order.
    /// </summary>
    public string? StatusText { get; set; }

    /// <summary>
    /// The title of the order.
    /// </summary>
    public string Title { get; set; } = null!;

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
