using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a service plan entity stored in the database.
/// </summary>
public class ServiceplanEntityV2
{
    /// <summary>
    /// The unique identifier of the service plan associated with an eventual appointment.
    /// </summary>
    public Guid? AppointmentId { get; set; }

    /// <summary>
    /// The appointment type of the service plan.
    /// </summary>
    public int AppointmentType { get; set; }

    /// <summary>
    /// The category of the service plan.
    /// </summary>
    public string Category { get; set; } = null!;

    /// <summary>
    /// The description of the service plan.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// The date when the service plan was completed.
    /// </summary>
    public DateTime? DoneDate { get; set; }

    /// <summary>
    /// The duration of the service plan, formatted as "0000-00-08 00:00:00".
    /// </summary>
    public string Duration { get; set; } = null!;

    /// <summary>
    /// The end date and time of the service plan.
    /// </summary>
    public DateTime End { get; set; }

    /// <summary>
    /// Indicates whether the service plan is deleted.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The unique identifier of the service plan.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The URL for making an appointment at the service plan.
    /// </summary>
    public string? MakeAppointmentUrl { get; set; }

    /// <summary>
    /// The period description of the service plan in plain text.
    /// </summary>
    public string? PeriodDescription { get; set; }

    /// <summary>
    /// Indicates if the service plan should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The start date and time of the service plan.
    /// </summary>
    public DateTime Start { get; set; }

    /// <summary>
    /// The state color of the service plan by hexcode.
    /// </summary>
    public string? StateColor { get; set; }

    /// <summary>
    /// A comment related to the state of the service plan.
    /// </summary>
    public string? StateComment { get; set; }

    /// <summary>
    /// The title description of the service plan.
    /// </summary>
    public string Title { get; set; } = null!;

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
