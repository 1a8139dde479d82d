using System.Globalization;
using Newtonsoft.Json.Linq;
using ElvoRo.Resources;
using static ElvoRo.Tests.RegistrationTests;

namespace ElvoRo.Tests;

/// <summary>
/// The customer's appointments, one appointment, adding it to the calendar, asking about it and
/// booking online, from the program's start on a registered phone.
/// </summary>
public class AppointmentsTests : IClassFixture<RegisteredPhone>, IDisposable
{
    private readonly RegisteredPhone _registered;
    private readonly string _phone;
    /// <summary>
    /// Three days ahead at 08:00 UTC, so the appointment always counts as upcoming: a run on day D
    /// puts it on D+3 at 08:00 UTC.
    /// </summary>
    private readonly DateTime _start = DateTime.UtcNow.Date.AddDays(3).AddHours(8);

    public AppointmentsTests(RegisteredPhone registered)
    {
        _registered = registered;
        // Each test gets its own copy of the phone, so files the app writes do not carry over into
        // other tests; Dispose deletes the copy.
        _phone = registered.CopyOfPhone();
        // Taken as Seed takes it, since the fixture's server reads the same store.
        lock (registered.Store.Lock)
        {
            registered.Shop.Create("Appointments", JObject.FromObject(new
            {
                Id = Guid.NewGuid(), registered.CustomerId, registered.BranchId, Title = "Anpassung", Start = _start, End = _start.AddMinutes(45),
            }));
        }
    }

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task Appointments_ListUpcomingBeforePast_AndATapOpensTheAppointment()
    {
        // Waiting for "Sehtest" makes sure the list is filled down to the entry the test expects
        // below the history heading.
        var screen = await Run(Open("wait Sehtest"));

        // Only the last rendering of the page counts, because the page can show more than once
        // while the run goes on.
        var list = screen[screen.LastIndexOf("[MeineTerminePage]", StringComparison.Ordinal)..];
        int upcoming = list.IndexOf("Anpassung", StringComparison.Ordinal), history = list.IndexOf(Labels.AppointmentHistory, StringComparison.Ordinal);
        // The order must be: the new appointment, then the history heading, then the past
        // "Sehtest".
        Assert.True(0 <= upcoming && upcoming < history && history < list.IndexOf("Sehtest", StringComparison.Ordinal), list);
        Assert.Contains($"[{Labels.BookAppointment}]", list);
    }

    [Fact]
    public async Task Appointment_GoesToTheCalendarAsOneEvent_AndAsksAboutItInANewMessage()
    {
        var screen = await Run(Open("wait Sehtest", "tap Anpassung", "wait [MeinTerminPage]", "tap Zum Kalender hinzufügen", "wait event.ics", "tap Nachricht senden", "wait [PostfachSendMessagePage]"));

        var ics = File.ReadAllText(Path.Combine(_phone, "cache", "event.ics"));
        // The file holds local times in Europe/Berlin: 08:00 UTC becomes 09:00 in winter or 10:00
        // in summer.
        var local = TimeZoneInfo.ConvertTimeFromUtc(_start, TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin"));
        // TrimEnd strips the carriage return of CRLF lines, so exactly one event block must be in
        // the file.
        Assert.Single(ics.Split('\n'), l => l.TrimEnd() == "BEGIN:VEVENT");
        Assert.Contains($"DTSTART:{local:yyyyMMdd'T'HHmmss}", ics);
        Assert.Contains($"DTEND:{local.AddMinutes(45):yyyyMMdd'T'HHmmss}", ics);
        Assert.Contains("SUMMARY:Anpassung", ics);
        // The commas in the location are escaped with a backslash, as iCalendar text requires.
        Assert.Contains(@"LOCATION:Lindenallee 2\, Berlin\, 10115", ics);
        // The new message comes prefilled with the appointment's title and its date in German long
        // form.
        Assert.Contains($"Termin „Anpassung“ am {local.ToString("dd. MMMM yyyy", CultureInfo.GetCultureInfo("de-DE"))}", screen[screen.LastIndexOf("[PostfachSendMessagePage]", StringComparison.Ordinal)..]);
    }

    [Fact]
    public async Task Calendar_WithoutPermission_SaysSo_AndWritesNothing()
    {
        var screen = await AppProcess.RunAsync(_phone, _registered.BackendUrl, new Dictionary<string, string> { ["ELVORO_DENIED_PERMISSIONS"] = "CalendarWrite" },
            Open("wait Sehtest", "tap Anpassung", "wait [MeinTerminPage]", "tap Zum Kalender hinzufügen", $"wait {Labels.NoCalendarWritePermissionsTitle}"));

        Assert.Contains(Labels.NoCalendarWritePermissionsTitle, screen);
        Assert.False(File.Exists(Path.Combine(_phone, "cache", "event.ics")));
    }

    [Fact]
    public async Task Booking_LoadsTheBranchesPageWithTheCustomer_AndStatusLinksLeaveForTheBrowser()
    {
        // The link command follows a link inside the web view.
        var screen = await Run(Open("wait Sehtest", $"tap {Labels.BookAppointment}", "wait (Web:", "link https://termine.example.org/terminanfragestatus?id=3", "wait im Browser"));

        // The booking page's query carries the branch number and the customer's fields URL-encoded
        // ("@" as %40), with the page header hidden.
        Assert.Contains("(Web: https://termine.example.org/?filiale=7&oe.Anrede=&oe.Vorname=Maria&oe.Nachname=Muster&oe.Telefon=0170123&oe.Email=maria%40example.org&HideHeader=true)", screen);
        Assert.Contains("[Android] öffnet im Browser https://termine.example.org/terminanfragestatus?id=3", screen);
    }

    /// <summary>
    /// Enters the PIN, goes from the home page to Meine Termine, then appends the test's own steps.
    /// </summary>
    private static object[] Open(params string[] then)
        => [.. PinCommands(RegisteredPhone.Pin), "wait [HomePage]", "menu", "tap Meine Termine", "wait [MeineTerminePage]", .. then];

    private Task<string> Run(object[] steps) => AppProcess.RunAsync(_phone, _registered.BackendUrl, steps);
}
