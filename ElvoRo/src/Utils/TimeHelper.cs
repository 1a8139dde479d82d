/*
 * Converts times into the German time zone, resolving the zone once and caching it in a static
 * field.
 */
using System;

namespace ElvoRo.Utils;

public static class TimeHelper
{
    private static TimeZoneInfo? _germanTimeZone;

    /// <summary>
    /// Tries the IANA id first, then the Windows id, because a platform may know only one form. If
    /// neither resolves it falls back to the device's local zone, so the getter never returns null.
    /// </summary>
    public static TimeZoneInfo GermanTimeZone
    {
        get
        {
            if (_germanTimeZone is null)
            {
                try
                {
                    _germanTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");
                }
                catch
                {
                    // Do nothing
                }
            }

            if (_germanTimeZone is null)
            {
                try
                {
                    _germanTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Central European Standard Time");
                }
                catch
                {
                    // Do nothing
                }
            }

            _germanTimeZone ??= TimeZoneInfo.Local;

            return _germanTimeZone;
        }
    }

    public static DateTime ConvertToGermanTimeZone(DateTime dateTime)
    {
        // Unspecified times are treated as UTC; for example, 12:00 Unspecified on a January date
        // becomes 13:00, since Berlin is then UTC+1.
        if (dateTime.Kind == DateTimeKind.Unspecified)
        {
            dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
        }

        return TimeZoneInfo.ConvertTime(dateTime, GermanTimeZone);
    }
}
