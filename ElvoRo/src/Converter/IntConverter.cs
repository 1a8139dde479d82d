/*
 * Formats a boxed int with an optional sign and suffix, read from a parameter "showSign|suffix";
 * values that are not ints give an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class IntConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var showSign = false;
        var additionStringAfterNumber = string.Empty;

        if (!(value is int nullableInt))
        {
            return string.Empty;
        }

        if (parameter is string parameterString && !string.IsNullOrEmpty(parameterString))
        {
            var parameters = parameterString.Split('|');
            // The first segment must be text that bool.Parse accepts, such as "true" or "false" in
            // any case; a missing suffix segment becomes null and is skipped below.
            showSign = bool.Parse(parameters.ElementAtOrDefault(0)!);
            additionStringAfterNumber = parameters.ElementAtOrDefault(1)!;
        }

        var formatString = "{0}";
        if (showSign)
        {
            if (nullableInt > 0)
            {
                formatString = "+" + formatString;
            }
        }

        if (!string.IsNullOrEmpty(additionStringAfterNumber))
        {
            formatString += additionStringAfterNumber;
        }

        // No culture is passed, so the current culture applies; for example, 5 with "true| km"
        // gives "+5 km", while 0 gives "0 km".
        return string.Format(formatString, nullableInt);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
