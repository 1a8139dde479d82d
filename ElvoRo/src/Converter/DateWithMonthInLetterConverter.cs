/*
 * Formats a UTC DateTime in German time, via TimeHelper, as day, full month name and year with
 * de-DE names.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class DateWithMonthInLetterConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime, string defaultValue = "")
    {
        if (!utcDateTime.HasValue)
        {
            return defaultValue;
        }

        return TimeHelper
            .ConvertToGermanTimeZone(utcDateTime.Value)
            .ToString("dd. MMMM yyyy", CultureInfo.GetCultureInfo("de-DE"));
    }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // A string ConverterParameter becomes the text shown for null or non-DateTime values;
        // without one, the result is empty.
        return ToString(value as DateTime?, parameter as string ?? string.Empty);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
