// Stand-in for Java.Util (the Android platform): a calendar in the device's time zone.
namespace Java.Util;

public enum CalendarField
{
    Year = 1,
    Month = 2,
    DayOfMonth = 5,
    HourOfDay = 11,
    Minute = 12,
    Second = 13,
    Millisecond = 14
}

public sealed class Locale
{
    public static readonly Locale Germany = new("de", "DE");

    private Locale(string language, string country)
    {
        Language = language;
        Country = country;
    }

    public string Language { get; }

    public string Country { get; }
}

/// <summary>
/// Starts at the current time of the device's time zone. As in Java, months count from 0 and
/// fields are lenient: they are kept as set and only combined when the time is read, so day 31 of
/// a 30-day month is the first of the next.
/// </summary>
public sealed class Calendar
{
    private readonly Dictionary<CalendarField, int> _fields;

    private Calendar(DateTime now)
    {
        _fields = new()
        {
            [CalendarField.Year] = now.Year,
            [CalendarField.Month] = now.Month - 1,
            [CalendarField.DayOfMonth] = now.Day,
            [CalendarField.HourOfDay] = now.Hour,
            [CalendarField.Minute] = now.Minute,
            [CalendarField.Second] = now.Second,
            [CalendarField.Millisecond] = now.Millisecond,
        };
    }

    public static Calendar GetInstance(Locale locale) => new(DateTime.Now);

    public void Set(CalendarField field, int value) => _fields[field] = value;

    public long TimeInMillis
    {
        get
        {
            var local = new DateTime(_fields[CalendarField.Year], 1, 1, 0, 0, 0, DateTimeKind.Local)
                .AddMonths(_fields[CalendarField.Month])
                .AddDays(_fields[CalendarField.DayOfMonth] - 1)
                .AddHours(_fields[CalendarField.HourOfDay])
                .AddMinutes(_fields[CalendarField.Minute])
                .AddSeconds(_fields[CalendarField.Second])
                .AddMilliseconds(_fields[CalendarField.Millisecond]);
            return new DateTimeOffset(local).ToUnixTimeMilliseconds();
        }
    }
}
