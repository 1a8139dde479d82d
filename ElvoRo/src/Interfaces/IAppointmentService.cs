using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

/// <summary>
/// Represents a service that manages appointments.
/// </summary>
public interface IAppointmentService
{
    /// <summary>
    /// Asynchronously retrieves an appointment from a unit of work.
    /// </summary>
    /// <param name="unitOfWork">The unit of work.</param>
    /// <param name="appointmentId">The identifier of the appointment to retrieve.</param>
    /// <returns>The retrieved appointment.</returns>
    Task<Appointment?> GetAppointmentAsync(IUnitOfWork unitOfWork, Guid appointmentId);

    /// <summary>
    /// Gets a list of appointments history for a unit of work and UTC date and time.
    /// </summary>
    /// <param name="unitOfWork">The unit of work.</param>
    /// <param name="utcNow">The UTC date and time.</param>
    /// <returns>The list of appointments history.</returns>
    Task<IList<Appointment>> GetAppointmentsHistoryAsync(IUnitOfWork unitOfWork, DateTime utcNow);

    /// <summary>
    /// Asynchronously retrieves the visibility of the book appointment from a unit of work.
    /// </summary>
    /// <param name="unitOfWork">The unit of work.</param>
    /// <returns>The visibility of the book appointment.</returns>
    Task<bool> GetBookAppointmentVisibilityAsync(IUnitOfWork unitOfWork);

    /// <summary>
    /// Gets a list of next appointments for a unit of work and UTC date and time.
    /// </summary>
    /// <param name="unitOfWork">The unit of work.</param>
    /// <param name="utcNow">The UTC date and time.</param>
    /// <returns>The list of next appointments.</returns>
    Task<IList<Appointment>> GetNextAppointmentsAsync(IUnitOfWork unitOfWork, DateTime utcNow);
}
