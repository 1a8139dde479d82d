/*
 * Adds a calendar event from dates, title and location, returning a bool.
 */
namespace ElvoRo.Interfaces;

public interface ICalendarService
{
    bool AddEventToCalendar(
        bool allDay,
        DateTime startDate,
        DateTime endDate,
        string title,
        string location);
}
