/*
 * Shows a UTC DateTime in German time via TimeHelper, as day, abbreviated month, year and 24-hour
 * time with de-DE names; null or non-DateTime values give an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class DateTimeConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime)
    {
        if (!utcDateTime.HasValue)
        {
            return string.Empty;
        }

        // If the culture's month abbreviation already ends in a dot, the pattern produces "..",
        // which is collapsed to one dot.
        return TimeHelper
            .ConvertToGermanTimeZone(utcDateTime.Value)
            .ToString("dd. MMM. yyyy, HH:mm", CultureInfo.GetCultureInfo("de-DE"))
            .Replace("..", ".");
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
