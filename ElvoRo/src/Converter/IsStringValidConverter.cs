/*
 * Multi-value converter returning true when at least one bound value is a non-empty string;
 * whitespace-only strings count, non-strings are ignored, and a null or empty array gives false.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class IsStringValidConverter : IMultiValueConverter
{
    public object Convert(object?[]? values, Type? targetType, object? parameter, CultureInfo? culture)
    {
        if (values == null)
        {
            return false;
        }

        foreach (var value in values)
        {
            if (!string.IsNullOrEmpty(value as string))
            {
                return true;
            }
        }

        return false;
    }

    public object?[]? ConvertBack(object? value, Type?[]? targetTypes, object? parameter, CultureInfo? culture)
    {
        throw new NotImplementedException();
    }
}
