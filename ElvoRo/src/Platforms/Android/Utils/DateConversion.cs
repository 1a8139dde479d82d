/*
 * Converts date and time parts into epoch milliseconds using a Java Calendar in the device's
 * default time zone.
 */
using Java.Util;
using Calendar = Java.Util.Calendar;
using Locale = Java.Util.Locale;

namespace ElvoRo.Platforms.Android.Utils;

public static class DateConversion
{
	public static long GetDateTimeMS(int year, int month, int day, int hr, int min)
	{
		var c = Calendar.GetInstance(Locale.Germany);
		c.Set(CalendarField.DayOfMonth, day);
		c.Set(CalendarField.HourOfDay, hr);
		c.Set(CalendarField.Minute, min);
		// Java months are zero-based, so March (3) is set as 2. Seconds and milliseconds are not
		// set and keep the current time's values.
		c.Set(CalendarField.Month, month - 1);
		c.Set(CalendarField.Year, year);

		return c.TimeInMillis;
	}
}
