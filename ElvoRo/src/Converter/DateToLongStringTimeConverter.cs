/*
 * Formats a UTC DateTime in German time, via TimeHelper, as abbreviated weekday, day, full month
 * name and year, followed by 24-hour time after a dash, using de-DE names; null or non-DateTime
 * input gives an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class DateToLongStringTimeConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime)
    {
        if (!utcDateTime.HasValue)
        {
            return string.Empty;
        }

        return TimeHelper
            .ConvertToGermanTimeZone(utcDateTime.Value)
            .ToString("ddd, dd. MMMM yyyy - HH:mm", CultureInfo.GetCultureInfo("de-DE"));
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
