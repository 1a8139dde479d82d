using System.ComponentModel.DataAnnotations.Schema;
using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents an audiogram entity stored in the database.
/// </summary>
public class AudiogramEntityV2
{
    /// <summary>
    /// The unique identifier of the audiogram.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Indicates whether the audiogram is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The date and time when the measurement was taken.
    /// </summary>
    public DateTime MeasuredOn { get; set; }

    /// <summary>
    /// A flag indicating whether the entity should be synced to the server.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;

    /// <summary>
    /// The list of measurements associated with this audiogram.
    /// </summary>
    public List<Measurement> Measurements { get; set; } = new();
}
