using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Database.V2.LocalObjects.SubEntities;
using ElvoRo.Lib.Common;
using Address = ElvoRo.Database.V2.LocalObjects.SubEntities.Address;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a doctor entity in the database.
/// </summary>
public class DoctorEntityV2
{
    /// <summary>
    /// The unique identifier of the doctor.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Indicates whether the doctor entity is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The name of the doctor.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;

    /// <summary>
    /// The address associated with the doctor.
    /// </summary>
    public Address Address { get; set; } = new("Neustraße", "23", "12345", "Hamburg", "Deutschland");

    /// <summary>
    /// The communication details of the doctor.
    /// </summary>
    public EnterpriseCommunication Communication { get; set; } = EnterpriseCommunication.Empty;
}
