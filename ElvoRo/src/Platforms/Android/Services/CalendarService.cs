/*
 * Adds an appointment to the user's calendar on Android. It writes a one-event iCalendar file to
 * the app cache and asks the system to open it, so an installed calendar app can import it. It
 * returns true once the open request has been started, not once the event is saved. Any exception
 * while building, serializing or writing the file is logged and yields false.
 */
using Ical.Net;
using Ical.Net.CalendarComponents;
using Ical.Net.DataTypes;
using Ical.Net.Serialization;
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace ElvoRo.Platforms.Android.Services;

public class CalendarService : ICalendarService
{
	private readonly ILogger _logger;

	public CalendarService(ILogger<CalendarService> logger)
	{
		_logger = logger;
	}

	public bool AddEventToCalendar(bool allDay, DateTime startDate, DateTime endDate, string title,
		string location)
	{
		try
		{
			// Only the date and time down to seconds are copied; DateTime.Kind is not carried
			// over. An all-day event has dates without a time.
			var calEvent = new CalendarEvent
			{
				Location = location,
				Summary = title,
				Start = allDay ? new CalDateTime(startDate.Year, startDate.Month, startDate.Day) : new CalDateTime(startDate.Year, startDate.Month, startDate.Day, startDate.Hour,
					startDate.Minute, startDate.Second),
				End = allDay ? new CalDateTime(endDate.Year, endDate.Month, endDate.Day) : new CalDateTime(endDate.Year, endDate.Month, endDate.Day, endDate.Hour, endDate.Minute,
					endDate.Second)
			};

			var cal = new Calendar();
			cal.Events.Add(calEvent);

			var serializer = new CalendarSerializer();
			var serializedCalendar = serializer.SerializeToString(cal);
			// Fixed file name: each call overwrites the previous event.ics in the cache directory.
			var fileName = "event.ics";

			// Title for the open request, used when the system asks which app should open the
			// file.
			var title1 = "Read ical file";

			var filePath = Path.Combine(FileSystem.CacheDirectory, fileName);
			File.WriteAllText(filePath, serializedCalendar);
			var file = new ReadOnlyFile(filePath);
			var request = new OpenFileRequest(title1, file);
			// The task from OpenAsync is not awaited; the method returns right after starting it.
			Launcher.Default.OpenAsync(request).ConfigureAwait(false);
			return true;
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, "Fehler in Fehler beim Hinzufügen eines Kalendereintrags");
			return false;
		}
	}
}
