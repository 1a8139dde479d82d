using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents an appointment entity stored in the database.
/// </summary>
public class AppointmentEntityV2
{
    /// <summary>
    /// The unique identifier of the appointment.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// Indicates whether the appointment lasts the whole day.
    /// </summary>
    public bool AllDay { get; set; }

    /// <summary>
    /// The unique identifier of the branch associated with the appointment.
    /// The branch needs to be retrieved separately via the SyncServerDatabase.
    /// </summary>
    public Guid BranchId { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; init; } = DbHelpers.AccountLocked;

    /// <summary>
    /// The end date and time of the appointment.
    /// </summary>
    public DateTime End { get; set; }

    /// <summary>
    /// Indicates whether the appointment is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Should this entity be synced to the server?
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The start date and time of the appointment.
    /// </summary>
    public DateTime Start { get; set; }

    /// <summary>
    /// The title of the appointment.
    /// </summary>
    public string Title { get; set; } = null!;
}
