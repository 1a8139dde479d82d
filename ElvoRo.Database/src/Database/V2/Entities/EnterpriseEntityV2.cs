using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents an enterprise entity stored in the database.
/// </summary>
public class EnterpriseEntityV2
{
    /// <summary>
    /// Available features of the enterprise.
    /// </summary>
    public string AvailableFeatures { get; set; } = null!;

    /// <summary>
    /// Indicates whether the entity is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The unique identifier of the enterprise.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The button and icon color code for the enterprise.
    /// </summary>
    public string? ButtonAndIconColorCode { get; set; }

    /// <summary>
    /// The header title background color code for the enterprise.
    /// </summary>
    public string HeaderTitleBackgroundColorCode { get; set; } = null!;

    /// <summary>
    /// The image associated with the enterprise.
    /// </summary>
    public byte[]? Image { get; set; }

    /// <summary>
    /// The image type associated with the enterprise.
    /// </summary>
    public int? ImageType { get; set; }

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
