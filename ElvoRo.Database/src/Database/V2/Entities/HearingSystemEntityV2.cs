using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a hearing system entity stored in the database.
/// </summary>
public class HearingSystemEntityV2
{
    /// <summary>
    /// The unique identifier of the hearing system.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The battery type of the hearing system.
    /// </summary>
    public string? BatteryType { get; set; }

    /// <summary>
    /// The date the hearing system was bought.
    /// </summary>
    public DateTime BoughtAt { get; set; }

    /// <summary>
    /// The guarantee period for the hearing system.
    /// </summary>
    public DateTime? GuaranteeUntil { get; set; }

    /// <summary>
    /// Indicates whether the hearing system is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The name of the hearing system.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// The product number of the hearing system.
    /// </summary>
    public string? ProductNumber { get; set; }

    /// <summary>
    /// The serial number of the hearing system.
    /// </summary>
    public string? SerialNumber { get; set; }

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The side of the hearing system (e.g., left or right).
    /// </summary>
    public int Side { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
