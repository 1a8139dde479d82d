/*
 * Formats a UTC DateTime, shifted to German time by TimeHelper, as abbreviated weekday, day, full
 * month name and year in de-DE; null or non-DateTime input yields an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class DateToLongStringConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime)
    {
        if (!utcDateTime.HasValue)
        {
            return string.Empty;
        }

        return TimeHelper
            .ConvertToGermanTimeZone(utcDateTime.Value)
            .ToString("ddd, dd. MMMM yyyy", CultureInfo.GetCultureInfo("de-DE"));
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
