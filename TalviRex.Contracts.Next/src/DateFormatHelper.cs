/*
 * Formats a DateTime as day, full German month name and four-digit year, always using de-DE
 * culture rather than the current thread culture.
 */
using System;
using System.Globalization;

namespace TalviRex.Contracts.Next;

public static class DateFormatHelper
{
    public static string ConvertToLongGermanDate(DateTime datetime)
    {
        return datetime.ToString("dd. MMMM yyyy", CultureInfo.GetCultureInfo("de-DE"));
    }
}
