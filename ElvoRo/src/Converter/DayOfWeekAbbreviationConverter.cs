/*
 * Turns a day-of-week value into its abbreviated de-DE day name.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class DayOfWeekAbbreviationConverter : IValueConverter
{
    public static string ToString(DayOfWeek dayOfWeek)
    {
        return CultureInfo.GetCultureInfo("de-DE").DateTimeFormat.GetAbbreviatedDayName(dayOfWeek);
    }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Going through ToString lets a DayOfWeek, its name or its numeric text all parse;
        // anything else gives an empty string.
        if (Enum.TryParse(value!.ToString(), out DayOfWeek dayOfWeek))
        {
            return ToString(dayOfWeek);
        }

        return string.Empty;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
