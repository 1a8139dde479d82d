/*
 * Returns true when the value's string form has any non-whitespace character; null, empty and
 * blank strings give false, while an int 0, for example, gives true.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class VisibilityConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return !string.IsNullOrWhiteSpace(value?.ToString());
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
