/*
 * Shows the 24-hour time of a UTC DateTime after TimeHelper shifts it to German time; null or
 * non-DateTime input gives an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class ShortTimeConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime)
    {
        if (!utcDateTime.HasValue)
        {
            return string.Empty;
        }

        // No culture is passed, so the ":" becomes the current culture's time separator.
        return TimeHelper.ConvertToGermanTimeZone(utcDateTime.Value).ToString("HH:mm");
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
