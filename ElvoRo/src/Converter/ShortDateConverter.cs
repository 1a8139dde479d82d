/*
 * Shows a UTC DateTime in German time using the de-DE short date pattern "d".
 */
using System.Globalization;
using Microsoft.Maui.Graphics;
using ElvoRo.Utils;

namespace ElvoRo.Converter;

public class ShortDateConverter : IValueConverter
{
    public static string ToString(DateTime? utcDateTime)
    {
        // A date in year 1, such as default(DateTime), is treated as unset and shows as empty, as
        // null and non-DateTime values do.
        if (!utcDateTime.HasValue || utcDateTime.Value.Year == 1)
        {
            return string.Empty;
        }

        return TimeHelper
            .ConvertToGermanTimeZone(utcDateTime.Value)
            .ToString("d", CultureInfo.GetCultureInfo("de-DE"));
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
