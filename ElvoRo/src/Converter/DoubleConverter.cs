/*
 * Formats a boxed double with the binding culture's N format, driven by an optional parameter
 * "showSign|decimals|suffix"; values that are not doubles give an empty string.
 */
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace ElvoRo.Converter;

public class DoubleConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var showSign = false;
        var decimals = 0;
        var additionStringAfterNumber = string.Empty;

        if (!(value is double nullableDouble))
        {
            return string.Empty;
        }

        if (parameter is string parameterString && !string.IsNullOrEmpty(parameterString))
        {
            var parameters = parameterString.Split('|');
            // The first two segments go through bool.Parse and int.Parse, so they must be valid
            // text for those types; the suffix segment may be absent.
            showSign = bool.Parse(parameters.ElementAtOrDefault(0)!);
            decimals = int.Parse(parameters.ElementAtOrDefault(1)!);
            additionStringAfterNumber = parameters.ElementAtOrDefault(2)!;
        }

        var formatString = "{0:N" + decimals + "}"; // e.g.: {0:N0}
        if (showSign)
        {
            // Only positive numbers get an explicit plus; zero stays unsigned, and negatives keep
            // the minus from the N format.
            if (nullableDouble > 0)
            {
                formatString = "+" + formatString;
            }
        }

        if (!string.IsNullOrEmpty(additionStringAfterNumber))
        {
            formatString += additionStringAfterNumber;
        }

        // For example, 12.5 with the parameter "true|1|%" builds "+{0:N1}%" and, under en-US,
        // gives "+12.5%".
        return string.Format(culture, formatString, nullableDouble);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
