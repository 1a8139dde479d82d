/*
 * Shows a UTC DateTime in German time as day, abbreviated month and year with de-DE names; null or
 * non-DateTime input yields an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class DateWithMonthAbbreviationConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime)
    {
        if (!utcDateTime.HasValue)
        {
            return string.Empty;
        }

        // The first Replace collapses a doubled dot when the abbreviation already ends in one; the
        // second shortens a "März" abbreviation to "Mrz".
        return TimeHelper
            .ConvertToGermanTimeZone(utcDateTime.Value)
            .ToString("dd. MMM. yyyy", CultureInfo.GetCultureInfo("de-DE"))
            .Replace("..", ".")
            .Replace("März", "Mrz");
    }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return ToString(value as DateTime?);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
