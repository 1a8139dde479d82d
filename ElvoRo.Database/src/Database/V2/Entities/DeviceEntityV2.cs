using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a device entity in the database.
/// </summary>
public class DeviceEntityV2
{
    /// <summary>
    /// The unique identifier of the device.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The idiom type associated with the device.
    /// </summary>
    public int Idiom { get; set; }

    /// <summary>
    /// Indicates whether the device entity is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The manufacturer of the device.
    /// </summary>
    public string Manufacturer { get; set; } = null!;

    /// <summary>
    /// The model of the device.
    /// </summary>
    public string Model { get; set; } = null!;

    /// <summary>
    /// The name of the device.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// The notification token associated with the device.
    /// </summary>
    public string? NotificationToken { get; set; }

    /// <summary>
    /// The operating system version of the device.
    /// </summary>
    public string OSVersion { get; set; } = null!;

    /// <summary>
    /// The platform type of the device.
    /// </summary>
    public int Platform { get; set; }

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The type of the device (e.g., Branch or Customer).
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
