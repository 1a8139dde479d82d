/*
 * Multi-value converter returning true as soon as any bound value is a boxed double or int; a null
 * array, an empty one, or one holding only other types such as decimal or float gives false.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class IsNumericValidConverter : IMultiValueConverter
{
    public object Convert(object?[]? values, Type? targetType, object? parameter, CultureInfo? culture)
    {
        if (values == null)
        {
            return false;
        }

        foreach (var value in values)
        {
            var parameterDouble = value as double?;
            var parameterInt = value as int?;

            if (parameterDouble.HasValue || parameterInt.HasValue)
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
