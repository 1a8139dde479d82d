using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Database.V2.LocalObjects.SubEntities;
using ElvoRo.Lib.Common;
using Address = ElvoRo.Database.V2.LocalObjects.SubEntities.Address;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a branch entity stored in the database.
/// </summary>
public class BranchEntityV2
{
    /// <summary>
    /// The appointment type of the branch.
    /// </summary>
    public AppointmentType AppointmentType { get; init; }

    /// <summary>
    /// The unique identifier of the branch.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Indicates whether the branch is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The URL for making an appointment at the branch.
    /// </summary>
    public string? MakeAppointmentUrl { get; set; }

    /// <summary>
    /// The name of the branch.
    /// </summary>
    public string Name { get; set; } = null!;

    /// <summary>
    /// A flag indicating whether the entity should be synced to the server.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;

    /// <summary>
    /// The address of the branch.
    /// </summary>
    public Address Address { get; set; } = new("Neustraße", "23", "12345", "Hamburg", "Deutschland");

    /// <summary>
    /// The communication details of the branch.
    /// </summary>
    public EnterpriseCommunication Communication { get; set; } = EnterpriseCommunication.Empty;

    /// <summary>
    /// The list of opening hours for the branch.
    /// </summary>
    public List<OpeningHours> OpeningHours { get; set; } = new();
}
